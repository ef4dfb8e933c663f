/*
 * Runs the paged level-select screen: pages alternate between two Levels_GUI objects, even pages
 * on levelsGUI_1 and odd ones on levelsGUI_2, so one can slide in while the other slides out.
 * currentPage and isOnePackLevel record which page is showing. Picking a level checks that it is
 * unlocked and affordable in energy, stores its id and starts a screen fade whose callback name is
 * SelectLevel_AfterFade. That method hides the page, clears the zone and starts the game with the
 * stored number.
 */
using UnityEngine;





public class Menu_Level_Select_GUI : MonoBehaviour
{	
	public Levels_GUI levelsGUI_1;
	public Levels_GUI levelsGUI_2;
	
	public GameObject left_arrow;
	public GameObject right_arrow;
	public Animator arrows_anim;
	
	// Для генерации уровня
	public Sprite block_close;
	public Sprite block_open;
	public Sprite block_complete;

	public Sprite iron_boss_close;
	public Sprite bronza_boss_close;
	public Sprite silver_boss_close;
	public Sprite gold_boss_close;
	
	public Sprite pumpkin_boss_passive;
	public Sprite pumpkin_boss_active;
	public Sprite pumpkin_zombie_boss_passive;
	public Sprite pumpkin_zombie_boss_active;
	public Sprite ghost_boss_passive;
	public Sprite ghost_boss_active;
	public Sprite negar_boss_passive;
	public Sprite negar_boss_active;
	public Sprite golem_boss_passive;
	public Sprite golem_boss_active;
	public Sprite lamberjak_boss_passive;
	public Sprite lamberjak_boss_active;
	public Sprite vampire_boss_passive;
	public Sprite vampire_boss_active;
	public Sprite dracula_l_boss_passive;
	public Sprite dracula_l_boss_active;
	public Sprite mummy_boss_passive;
	public Sprite mummy_boss_active;
	public Sprite vedma_boss_passive;
	public Sprite vedma_boss_active;
	
	public Sprite silver_0;
	public Sprite silver_1;
	public Sprite silver_2;
	public Sprite silver_3;
	public Sprite silver_4;
	public Sprite silver_5;
	public Sprite silver_6;
	public Sprite silver_7;
	public Sprite silver_8;
	public Sprite silver_9;	
	
	public Sprite gold_0;
	public Sprite gold_1;
	public Sprite gold_2;
	public Sprite gold_3;
	public Sprite gold_4;
	public Sprite gold_5;
	public Sprite gold_6;
	public Sprite gold_7;
	public Sprite gold_8;
	public Sprite gold_9;
	
	
		
	private int 	currentPage;									// Текущая страница
	/// <summary>
	/// True while levelsGUI_1 is the visible page; SelectLevel_AfterFade uses it to hide the right
	/// one.
	/// </summary>
	public bool 	isOnePackLevel = true;
	/// <summary>
	/// Level id held between SelectLevel and SelectLevel_AfterFade, emptied once the game starts.
	/// </summary>
	private string 	idFor_SelectLevel = string.Empty;	
	
	
	/// <summary>
	/// Инициализация главной страници уровней
	/// </summary>
	/// <param name='_page'>
	/// Номер страницы
	/// </param>
	public void SetInitLevels(int _page, bool _isOnePack)
	{
		currentPage = _page;
		
		// Page p starts at level p * 10 + 1, so page 0 opens at level 1 and page 3 at level 31.
		int startLevel = _page * 10 + 1;
		if (_page % 2 == 1)
		{
			// Показать второй
			levelsGUI_2.InitLevelsPage(startLevel);
						
			levelsGUI_2.anim.SetTrigger("show_right");
			
			isOnePackLevel = false;
		}
		else 
		{
			levelsGUI_1.InitLevelsPage(startLevel);
			
			levelsGUI_1.anim.SetTrigger("show_right");
			
			isOnePackLevel = true;
		}
		
		arrows_anim.SetTrigger("show");
	}

	/// <summary>
	/// Выбрать стартовый уровень 
	/// </summary>
	public void SelectLevel(string _id)
	{
		// Levels past the one after the last completed are locked, and the click is ignored.
		if (int.Parse(_id) > SaveGameManager.s_SaveGameManager.GetLastLevelComplete() + 1)
			return;
		
		// Only the next unplayed level is charged: replaying a completed level, or having
		// unlimited energy, skips the price check against energy_start_pazzle.
		if( (SaveGameManager.s_SaveGameManager.GetLastLevelComplete() + 1 == int.Parse(_id)) && GameCore.s_GameCore.user_unlim_energy == 0)
		{
			// Если "Вход за пазла" стоит дороже , чем осталось у пользователя энергии, то открыть магазин
			
			PriceData energy_pazzle_price = StoreData.GetInstance().GetPriceDataAt_sID("energy_start_pazzle");
			if (GameCore.s_GameCore.user_energy < (energy_pazzle_price.price_pack))
			{
				GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Shop);
				GUI_Shop.GetInstance().InitEnergy();
				return;
			}
		}
		idFor_SelectLevel = _id;
		
		ScreenFader.objectMethod = this.gameObject;
		ScreenFader.nameMethod = "SelectLevel_AfterFade";		
		ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeOut;
	}
	
	public void SelectLevel_AfterFade()
	{
		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.arrows_anim.SetTrigger("hide");
		if (GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.isOnePackLevel)
		{
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.levelsGUI_1.anim.SetTrigger("hide_left");
		}
		else 
		{
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.levelsGUI_2.anim.SetTrigger("hide_left");
		}
		
		
		// The generated zone is cleared before StartGame receives the stored level number;
		// idFor_SelectLevel must already hold a number here, as an empty string cannot be parsed.
		GeneratorLevel.s_GeneratorLevel.ClearZone();
		
		GUIManager.s_GUIManager.StartGame(int.Parse(idFor_SelectLevel));
		idFor_SelectLevel = string.Empty;
	}
	
	/// <summary>
	/// Нажали кнопку следующей страници.
	/// </summary>
	public void NextPage()
	{
		currentPage ++;
		
		// Pages stop at 19; pressing next on the last page keeps it at 19 and opens the LastLevel
		// window instead.
		if (currentPage > 19)
		{
			currentPage = 19;
			
			GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.LastLevel);
			
			return;
		}
		
		// The newly shown page enters from the right while the other leaves to the left;
		// PreviosPage uses the mirrored triggers.
		if (currentPage % 2 == 1)
		{
			// показать второй
			levelsGUI_2.InitLevelsPage(currentPage * 10 + 1);

			levelsGUI_2.anim.SetTrigger("show_right");
			levelsGUI_1.anim.SetTrigger("hide_left");
			
			isOnePackLevel = false;
		}
		else 
		{
			// показать первый
			levelsGUI_1.InitLevelsPage(currentPage * 10 + 1);

			levelsGUI_1.anim.SetTrigger("show_right");
			levelsGUI_2.anim.SetTrigger("hide_left");
			
			isOnePackLevel = true;
		}
	}
	
	/// <summary>
	/// Нажали кнопку предидущей страници.
	/// </summary>
	public void PreviosPage()
	{
		currentPage --;
		
		// Going back from page 0 clamps to 0 and leaves the pages as they are.
		if (currentPage < 0)
		{
			currentPage = 0;
			return;
		}
		
		if (currentPage % 2 == 1)
		{
			// показать второй
			levelsGUI_2.InitLevelsPage(currentPage * 10 + 1);

			levelsGUI_2.anim.SetTrigger("show_left");
			levelsGUI_1.anim.SetTrigger("hide_right");
			
			isOnePackLevel = false;
		}
		else 
		{
			// показать первый
			levelsGUI_1.InitLevelsPage(currentPage * 10 + 1);

			levelsGUI_1.anim.SetTrigger("show_left");
			levelsGUI_2.anim.SetTrigger("hide_right");
			
			isOnePackLevel = true;
		}
	}
}
