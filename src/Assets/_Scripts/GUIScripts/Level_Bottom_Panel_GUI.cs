/*
 * Drives a bottom panel that shows the level number and a score as rows of digit sprites, with
 * localized label sprites beside them. SetLevel and SetScore turn an int into its decimal digits
 * and give each digit renderer the SILVER_BIG sprite for that digit from GUIManager, hiding
 * renderers past the number's length. LocalizeWindow swaps the label sprites and shifts the level
 * group only when the language differs from the one cached in lang_window. ScoreHide and ScoreShow
 * toggle the whole score row.
 */
using UnityEngine;

public class Level_Bottom_Panel_GUI : MonoBehaviour
{
	
	/// <summary>
	/// Parent of the level row; LocalizeWindow moves it horizontally per language and keeps its y
	/// and z.
	/// </summary>
	public GameObject level_pack;
	/// <summary>
	/// Level digits, most significant first: level_num_1 shows the leftmost digit.
	/// </summary>
	public SpriteRenderer level_num_1;
	public SpriteRenderer level_num_2;
	public SpriteRenderer level_num_3;
	public SpriteRenderer level_text_spr;
	
	/// <summary>
	/// Score digits, most significant first; with four renderers SetScore handles at most
	/// four-digit values.
	/// </summary>
	public SpriteRenderer score_num_1;
	public SpriteRenderer score_num_2;
	public SpriteRenderer score_num_3;
	public SpriteRenderer score_num_4;
	public SpriteRenderer score_text_spr;
	
	/// <summary>
	/// Language the label sprites were last set for; LocalizeWindow compares against it to skip
	/// repeated lookups.
	/// </summary>
	private Localize.LanguageType lang_window;

	public void LocalizeWindow()
	{
		// Returns early when the labels already match the current language, so repeated calls cost
		// only this comparison.
		if (lang_window == Localize.GetInstance().currentLanguage)
			return;
		
		lang_window = Localize.GetInstance().currentLanguage;
		
		level_text_spr.sprite = Localize.GetInstance().GetLocalizeData("bottompanel_level").GetLangSprite();
		score_text_spr.sprite = Localize.GetInstance().GetLocalizeData("bottompanel_score").GetLangSprite();
		
		// EN places the level row at x -0.27 and RU at x 0; any other language leaves the position
		// untouched.
		if (lang_window == Localize.LanguageType.EN)
		{
			level_pack.transform.position = new Vector3(-0.27f, level_pack.transform.position.y, level_pack.transform.position.z);
		}
		else if (lang_window == Localize.LanguageType.RU)
		{
			level_pack.transform.position = new Vector3(0, level_pack.transform.position.y, level_pack.transform.position.z);
		}

	}
	
	public void ScoreHide()
	{
		score_num_1.gameObject.SetActive(false);
		score_num_2.gameObject.SetActive(false);
		score_num_3.gameObject.SetActive(false);
		score_num_4.gameObject.SetActive(false);
		score_text_spr.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Activates all four digits whatever the current score's length; only a following SetScore
	/// hides the unused ones again.
	/// </summary>
	public void ScoreShow()
	{
		score_num_1.gameObject.SetActive(true);
		score_num_2.gameObject.SetActive(true);
		score_num_3.gameObject.SetActive(true);
		score_num_4.gameObject.SetActive(true);
		score_text_spr.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Устанавливает номер уровня
	/// </summary>
	public void SetLevel(int _num)
	{	
		// Splits the value through its decimal text: 47 becomes "4" and "7", so level_num_1 gets
		// the 4 sprite, level_num_2 the 7 sprite and level_num_3 is hidden. A value of four or
		// more digits matches no branch and leaves the row as it was.
		string str_num = _num.ToString();
		if (str_num.Length == 1)
		{
			level_num_1.gameObject.SetActive(true);
			level_num_2.gameObject.SetActive(false);
			level_num_3.gameObject.SetActive(false);
			
			// In the one-digit case the number is itself the digit, so it is passed straight to
			// GetSpriteNum.
			level_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num, GUIManager.NumberSpriteType.SILVER_BIG);
		}
		else if (str_num.Length == 2)
		{
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			
			level_num_1.gameObject.SetActive(true);
			level_num_2.gameObject.SetActive(true);
			level_num_3.gameObject.SetActive(false);
			
			level_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.SILVER_BIG);
			level_num_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.SILVER_BIG);		
		}
		else if (str_num.Length == 3)
		{
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			string num_3 = str_num.Substring(2, 1);
			
			level_num_1.gameObject.SetActive(true);
			level_num_2.gameObject.SetActive(true);
			level_num_3.gameObject.SetActive(true);
			
			level_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.SILVER_BIG);
			level_num_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.SILVER_BIG);		
			level_num_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3), GUIManager.NumberSpriteType.SILVER_BIG);		
		}		
	}

	/// <summary>
	/// Устанавливает значение для какого-либо счета
	/// </summary>
	public void SetScore(int _num)
	{
		// Same digit split as SetLevel but over four renderers: 305 shows 3, 0 and 5 and hides
		// score_num_4, while values of five or more digits change nothing.
		string str_num = _num.ToString();
		if (str_num.Length == 1)
		{
			score_num_1.gameObject.SetActive(true);
			score_num_2.gameObject.SetActive(false);
			score_num_3.gameObject.SetActive(false);
			score_num_4.gameObject.SetActive(false);
			
			score_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num, GUIManager.NumberSpriteType.SILVER_BIG);
		}
		else if (str_num.Length == 2)
		{
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			
			score_num_1.gameObject.SetActive(true);
			score_num_2.gameObject.SetActive(true);
			score_num_3.gameObject.SetActive(false);
			score_num_4.gameObject.SetActive(false);
			
			score_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.SILVER_BIG);
			score_num_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.SILVER_BIG);		
		}
		else if (str_num.Length == 3)
		{
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			string num_3 = str_num.Substring(2, 1);
			
			score_num_1.gameObject.SetActive(true);
			score_num_2.gameObject.SetActive(true);
			score_num_3.gameObject.SetActive(true);
			score_num_4.gameObject.SetActive(false);
			
			score_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.SILVER_BIG);
			score_num_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.SILVER_BIG);		
			score_num_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3), GUIManager.NumberSpriteType.SILVER_BIG);		
		}
		else if (str_num.Length == 4)
		{
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			string num_3 = str_num.Substring(2, 1);
			string num_4 = str_num.Substring(3, 1);
			
			score_num_1.gameObject.SetActive(true);
			score_num_2.gameObject.SetActive(true);
			score_num_3.gameObject.SetActive(true);
			score_num_4.gameObject.SetActive(true);
			
			score_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.SILVER_BIG);
			score_num_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.SILVER_BIG);		
			score_num_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3), GUIManager.NumberSpriteType.SILVER_BIG);		
			score_num_4.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_4), GUIManager.NumberSpriteType.SILVER_BIG);		
		}	
	}
}
