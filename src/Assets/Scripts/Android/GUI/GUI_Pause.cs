/*
 * Runs the pause window. Init sets the menu status to PAUSE, hides the level's top panel, shows
 * the money bar, records a new best score, and relocalizes when the language has changed. The
 * continue and menu buttons set a flag and close through thisMenegeAction; CloseFinish acts after
 * the close. The menu choice charges the level's energy price unless energy is unlimited, then
 * returns to the menu. The continue choice restores the background sorting order and the PLAY
 * status. The shop button opens the coin shop over the pause window without closing it.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUI_Pause : MonoBehaviour {

	public GUIManagerAction thisMenegeAction;
	public Text title_level_txt;
	public Image shop_btn_img;
	public Image continue_btn_img;
	public Image menu_btn_img;
	bool isMenuClick;
	bool isShopClick;
	bool isContinueClick;
	Localize.LanguageType lang_window = Localize.LanguageType.EN;

	public GUI_Manager.WindowType open_after_close = GUI_Manager.WindowType.None;
	public static GUI_Pause instance;
	public static GUI_Pause GetInstance(){
		return instance;
	}

	void Awake (){
		instance = this;
	}
	
	public void Init(){

		// Clears the choice flags so each pause starts with no choice made.
		isMenuClick = false;
		isShopClick = false;
		isContinueClick = false;
		GUIManager.s_GUIManager.mc_LevelGUI.mc_BossMessage.HideMessageCross();
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("show");
		GUIManager.s_GUIManager.mc_MoneyBar.Init(false,false);

		GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.PAUSE;
		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelHide();

		GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = 4;
		
		if(GameCore.s_GameCore.user_score>SaveGameManager.s_SaveGameManager.LoadScore())
		{
			SaveGameManager.s_SaveGameManager.SaveScore(GameCore.s_GameCore.user_score);
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.isRecord = true;
		}


		// lang_window starts as EN. When the current language is already EN on first open,
		// LocalizeWindow does not run, and the texts and sprites already set on the components
		// stay.
		if(lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			LocalizeWindow();
		}
	}

	#region LOCALIZE
	void LocalizeWindow(){
		title_level_txt.text = Localize.GetInstance().GetLocalizeData("pause_title").GetLangText();
		shop_btn_img.sprite = Localize.GetInstance().GetLocalizeData("pause_shop_btn").GetLangSprite();
		continue_btn_img.sprite = Localize.GetInstance().GetLocalizeData("pause_continue_btn").GetLangSprite();
		menu_btn_img.sprite = Localize.GetInstance().GetLocalizeData("pause_menu_btn").GetLangSprite();
	}
	#endregion

	public void Continue(){
		isContinueClick = true;
		thisMenegeAction.CloseClick();
	}

	public void Shop(){
		GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Shop);
		GUI_Shop.GetInstance().InitCoin();
	}
	
	public void CloseAndReturnMenu(){
		isMenuClick = true;
		thisMenegeAction.CloseClick();
	}

	public void CloseFinish(){
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("hide");
		// The top panel is shown again on every close, whichever choice was made.
		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelShow();
		if(isShopClick)
		{
		}
		else if(isMenuClick)
		{

			// Random levels charge under energy_start_arcada and normal levels under retry_hod,
			// the same ids the game-over window uses.
			string _price_id = "energy_start_arcada";
			
			
			if(!GeneratorLevel.s_GeneratorLevel.isRandomLevel)
			{
				_price_id = "retry_hod";
			}

			// With unlimited energy, leaving for the menu costs nothing.
			if(GameCore.s_GameCore.user_unlim_energy == 0)
			{
				PriceData _price_energy_data_start = StoreData.GetInstance().GetPriceDataAt_sID(_price_id);
				GameCore.s_GameCore.SaveEnergyMinus(_price_energy_data_start.price_pack);
				GUIManager.s_GUIManager.mc_EnergyBar.Init(true);
			}

			GUIManager.s_GUIManager.StartMenu();
			
		}
		else if(isContinueClick)
		{
			GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = -1;
			
			GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelShow();
			GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.PLAY;
		}
	}
}
