/*
 * Fills one page of level buttons, marking each slot completed, open or closed from the saved
 * levels and giving its button the level number as its parameter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class Levels_GUI : MonoBehaviour
{
	public enum TypeLevelNode
	{
		CLOSE = 0, 
		OPEN = 1, 
		COMPLETED = 2
	}
	
	public Animator anim;
	
	
	/// <summary>
	/// Все уровни(кнопки на кот. можно нажать).
	/// </summary>
	public List<SelectLevelParams>  listSelectLevelParams = new List<SelectLevelParams>();
	
	/// <summary>
	/// Лист  кнопок
	/// </summary>
	public List<GUIButtonClick> listLevelsButtons = new List<GUIButtonClick>();
	
	/// <summary>
	/// Показать страницу уровней
	/// </summary>
	public void InitLevelsPage(int _startNumber)
	{
		List<int> save_levels = SaveGameManager.s_SaveGameManager.GetSaveLevels();
		
		for (int l = 0; l < listSelectLevelParams.Count; l++)
		{				
			if (save_levels.Contains(_startNumber + l))
			{
				listSelectLevelParams[l].SetNuber("" + (_startNumber + l), TypeLevelNode.COMPLETED);
			}
			else
			{					
				// The last saved entry is taken as the highest completed level, 0 when nothing is
				// saved, and only the level right after it is OPEN. With start 11 and levels 1 to
				// 12 saved, 11 and 12 are COMPLETED, 13 is OPEN and the rest are CLOSE.
				int max_level = 0;
				if (save_levels.Count > 0)
					max_level = save_levels[save_levels.Count-1];
				
				if ((_startNumber + l) == (max_level + 1))
				{
					listSelectLevelParams[l].SetNuber("" + (_startNumber + l), TypeLevelNode.OPEN);
				}
				else
				{
					listSelectLevelParams[l].SetNuber("" + (_startNumber + l), TypeLevelNode.CLOSE);
				}
			}
			
			listLevelsButtons[l].Parametr = "" + (_startNumber + l);
		}
	}
}
