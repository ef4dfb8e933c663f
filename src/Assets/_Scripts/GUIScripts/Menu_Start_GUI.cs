/*
 * Drives the start menu. Each time the window is localized it resets the ad counter, shows the
 * saved score as centred blue digit sprites, opens the record window once if isRecord is set, and
 * swaps button and label sprites when the language has changed. The puzzle button hides this menu
 * and the rating panel and moves to level selection. The arcade button either sends the player to
 * the energy shop or starts a fade whose callback is GUIManager's Arcada_Btn_Click.
 */
using UnityEngine;




public class Menu_Start_GUI : MonoBehaviour
{
	public Animator anim;
	public Animator anim_Rating;
	
	public SpriteRenderer menu_pazzle_btn_spr;
	public SpriteRenderer menu_arcada_btn_spr;
	
	public SpriteRenderer score_spr;
	/// <summary>
	/// Score digits left to right, positioned around local x 0 by SetScore; five renderers cap the
	/// score at five digits.
	/// </summary>
	public SpriteRenderer count_en_1;
	public SpriteRenderer count_en_2;
	public SpriteRenderer count_en_3;
	public SpriteRenderer count_en_4;
	public SpriteRenderer count_en_5;
	
	private Localize.LanguageType lang_window;
	
	[HideInInspector]
	public bool isRecord;
	
	public void LocalizeWindow()
	{		
		GoogleAdMobManager.GetInstance().CounterReset();
		
		// The score is reloaded on every call, before the language check, so it stays current even
		// when the sprite swap is skipped.
		SetScore(SaveGameManager.s_SaveGameManager.LoadScore());
		
		if (isRecord)
		{
			isRecord = false;
			GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.RecordScore);
		}
		
		
		// Same cached-language check as the panels: label sprites are fetched only when the
		// language differs from the last one applied.
		if (lang_window == Localize.GetInstance().currentLanguage)
			return;
		
		lang_window = Localize.GetInstance().currentLanguage;
		
		
		
		menu_pazzle_btn_spr.sprite = Localize.GetInstance().GetLocalizeData("menu_pazzle_btn").GetLangSprite();
		menu_arcada_btn_spr.sprite = Localize.GetInstance().GetLocalizeData("menu_arcada_btn").GetLangSprite();
		
		score_spr.sprite = Localize.GetInstance().GetLocalizeData("score_spr").GetLangSprite();


	}
	
	/// <summary>
	/// Пазлы: Сдесь выбираем уровни
	/// </summary>
	public void StartPazzle_btn_click()
	{
		// Both animators are reached through the GUIManager singleton path and sent the hide
		// trigger before GUIManager.Puzzle_Btn_Click runs.
		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim.SetTrigger("hide");
		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger("hide");
				
		GUIManager.s_GUIManager.Puzzle_Btn_Click();
		
		// Records level selection as the current menu state.
		GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.SELECT_LEVEL;
	}
	
	public void StartArcada_btn_click()
	{
		PriceData energy_arcada_price = StoreData.GetInstance().GetPriceDataAt_sID("energy_start_arcada");
		// The arcade price energy_start_arcada is compared only when user_unlim_energy is 0; with
		// too little energy the Shop window opens, InitEnergy is called on it and the method
		// stops.
		if (GameCore.s_GameCore.user_energy < (energy_arcada_price.price_pack) && GameCore.s_GameCore.user_unlim_energy == 0)
		{
			GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Shop);
			GUI_Shop.GetInstance().InitEnergy();
			return;
		}		
		
		// The fader target is GUIManager's object rather than this menu, paired with the method
		// name Arcada_Btn_Click.
		ScreenFader.objectMethod = GUIManager.s_GUIManager.gameObject;
		ScreenFader.nameMethod = "Arcada_Btn_Click";
		ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeOut;
	}

	
	/// <summary>
	/// Устанавливает значение для какого-либо счета
	/// </summary>
	public void SetScore(int _num)
	{		
		// Each digit of the decimal text becomes a BLUE_BIG sprite and unused renderers are
		// hidden. A value of six or more digits matches no branch and leaves the display
		// unchanged.
		string str_num = _num.ToString();
		
		print("Score: " + str_num);
		
		if (str_num.Length == 1)
		{	
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(false);
			count_en_3.gameObject.SetActive(false);
			count_en_4.gameObject.SetActive(false);
			count_en_5.gameObject.SetActive(false);
			
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num, GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_1.transform.localPosition = new Vector3(0, 0, 0);
		}
		else if (str_num.Length == 2)
		{	
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(false);
			count_en_4.gameObject.SetActive(false);
			count_en_5.gameObject.SetActive(false);

			
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.BLUE_BIG);
			
			// Digits are spaced 0.5 apart and centred on x 0: n digits span from -(n - 1) * 0.25
			// to +(n - 1) * 0.25, so two sit at ±0.25 and five run from -1 to 1.
			count_en_1.transform.localPosition = new Vector3(-0.25f, 0, 0);
			count_en_2.transform.localPosition = new Vector3(0.25f, 0, 0);
		}
		else if (str_num.Length == 3)
		{	
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(true);
			count_en_4.gameObject.SetActive(false);
			count_en_5.gameObject.SetActive(false);
			
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			string num_3 = str_num.Substring(2, 1);
			
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3), GUIManager.NumberSpriteType.BLUE_BIG);
			
			count_en_1.transform.localPosition = new Vector3(-0.5f, 0, 0);
			count_en_2.transform.localPosition = new Vector3(0, 0, 0);
			count_en_3.transform.localPosition = new Vector3(0.5f, 0, 0);
		}	
		else if ( str_num.Length == 4)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(true);
			count_en_4.gameObject.SetActive(true);
			count_en_5.gameObject.SetActive(false);
			
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			string num_3 = str_num.Substring(2, 1);
			string num_4 = str_num.Substring(3, 1);
			
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_4.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_4), GUIManager.NumberSpriteType.BLUE_BIG);
			
			// With four digits, 4096 shows 4 at -0.75, 0 at -0.25, 9 at 0.25 and 6 at 0.75.
			count_en_1.transform.localPosition = new Vector3(-0.75f, 0, 0);
			count_en_2.transform.localPosition = new Vector3(-0.25f, 0, 0);
			count_en_3.transform.localPosition = new Vector3(0.25f, 0, 0);
			count_en_4.transform.localPosition = new Vector3(0.75f, 0, 0);
		}
		else if (str_num.Length == 5)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(true);
			count_en_4.gameObject.SetActive(true);
			count_en_5.gameObject.SetActive(true);
			
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			string num_3 = str_num.Substring(2, 1);
			string num_4 = str_num.Substring(3, 1);
			string num_5 = str_num.Substring(4, 1);
			
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_4.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_4), GUIManager.NumberSpriteType.BLUE_BIG);
			count_en_5.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_5), GUIManager.NumberSpriteType.BLUE_BIG);
			
			count_en_1.transform.localPosition = new Vector3(-1, 0, 0);
			count_en_2.transform.localPosition = new Vector3(-0.5f, 0, 0);
			count_en_3.transform.localPosition = new Vector3(0, 0, 0);
			count_en_4.transform.localPosition = new Vector3(0.5f, 0, 0);
			count_en_5.transform.localPosition = new Vector3(1, 0, 0);
		}
	}

}
