/*
 * Shows the victory popup after a level. Init resets the click flags, shows the money bar, saves a
 * new best score and marks it as a record, and shows or hides the retry and next costs. It may
 * also show an interstitial ad. The Retry, Next and Menu buttons each set one flag and close
 * through the GUIManagerAction. CloseFinish then hides the money bar, restores the background
 * order and acts on the flag: it restarts, advances or returns to the menu, charging energy for
 * arcade levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Victory : MonoBehaviour {
	
	public GUIManagerAction thisMenegeAction;

	public Text title_txt;
	public Image next_btn_img;
	public Image retray_btn_img;
	public Image menu_btn_img;

	public Image next_core_img;
	public Text next_hod_price_txt;
	public Image retry_core_img;
	public Text retry_hod_price_txt;
	
	/// <summary>
	/// Exactly one of these is set before closing; CloseFinish checks them in the order retry,
	/// next, menu.
	/// </summary>
	bool isRetryClick = false;
	bool isNextClick = false;
	bool isMenuClick = false;

	private Localize.LanguageType lang_window = Localize.LanguageType.NONE;

	public static GUI_Victory instance;
	public static GUI_Victory GetInstance()
	{
		return GUI_Victory.instance;
	}
	
	void Awake()
	{
		GUI_Victory.instance = this;
	}

	// Use this for initialization
	public void Init () 
	{
		isRetryClick = false;
		isNextClick = false;
		isMenuClick = false;
		
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("show");
		GUIManager.s_GUIManager.mc_MoneyBar.Init(false);

		GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = 4;

		// Check Record
		if (GameCore.s_GameCore.user_score > SaveGameManager.s_SaveGameManager.LoadScore())
		{
			// Only a strictly higher score is saved; the start menu's isRecord flag shows it as a
			// record.
			SaveGameManager.s_SaveGameManager.SaveScore(GameCore.s_GameCore.user_score);
			
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.isRecord = true;
		}
		
		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelHide();

		// Сколько стоит перейти на следующий уровень
		string next_price_id = "next_hod";
		// Random levels read the price entry "next_hod_arcada" instead of "next_hod".
		if (GeneratorLevel.s_GeneratorLevel.isRandomLevel == true)
			next_price_id = "next_hod_arcada";

		PriceData next_price = StoreData.GetInstance().GetPriceDataAt_sID(next_price_id);
		PriceData energy_arcada_price = StoreData.GetInstance().GetPriceDataAt_sID("energy_start_arcada");

		// Retry is priced with the arcade start energy pack.
		retry_hod_price_txt.text = "" + energy_arcada_price.price_pack;

		// Retrying is shown as free with unlimited energy or on a campaign zone already completed.
		// For example, with last completed 5 and current zone 5 the cost is hidden.
		if ((GameCore.s_GameCore.user_unlim_energy == 1) || (GeneratorLevel.s_GeneratorLevel.isRandomLevel == false && SaveGameManager.s_SaveGameManager.GetLastLevelComplete() >= GeneratorLevel.s_GeneratorLevel.current_zone_id))
		{
			retry_hod_price_txt.gameObject.SetActive(false);
			retry_core_img.gameObject.SetActive(false);
		}
		else
		{
			retry_hod_price_txt.gameObject.SetActive(true);
			retry_core_img.gameObject.SetActive(true);
		}

		next_hod_price_txt.text = "" + next_price.price_pack;

		// Next is free with unlimited energy, a zero price, or an already completed next zone.
		// With last completed 5 and current zone 5 it needs 6 or more, so the cost is shown.
		if ((GameCore.s_GameCore.user_unlim_energy == 1) || 
			(next_price.price_pack == 0) ||
			(GeneratorLevel.s_GeneratorLevel.isRandomLevel == false && SaveGameManager.s_SaveGameManager.GetLastLevelComplete() >= GeneratorLevel.s_GeneratorLevel.current_zone_id+1))
		{
			next_hod_price_txt.gameObject.SetActive(false);
			next_core_img.gameObject.SetActive(false);
		}
		else
		{
			next_hod_price_txt.gameObject.SetActive(true);
			next_core_img.gameObject.SetActive(true);
		}
		
		// Выводим рекламу
		if (GeneratorLevel.s_GeneratorLevel.isRandomLevel == true || SaveGameManager.s_SaveGameManager.GetLastLevelComplete() > 10)
		{
			// The interstitial shows for random levels or once more than 10 levels are completed.
			GoogleAdMobManager.GetInstance().ShowInterstitialAd();
		}

		// Local
		if (lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			
			this.LocalizeWindow();
		}
	}

	void LocalizeWindow()
	{
		title_txt.text = Localize.GetInstance().GetLocalizeData("victory_title").GetLangText();
		next_btn_img.sprite = Localize.GetInstance().GetLocalizeData("victory_next_btn").GetLangSprite();
		retray_btn_img.sprite = Localize.GetInstance().GetLocalizeData("gameower_retray_btn").GetLangSprite();
		menu_btn_img.sprite = Localize.GetInstance().GetLocalizeData("gameower_menu_btn").GetLangSprite();
	}

	public void Retray()
	{
		isRetryClick = true;
		thisMenegeAction.CloseClick();
	}
	
	public void Next()
	{
		isNextClick = true;
		thisMenegeAction.CloseClick();
	}

	public void CloseAndReturnMenu()
	{
		isMenuClick = true;
		thisMenegeAction.CloseClick();
	}
	
	public void CloseFinish()
	{
		GUIManager.s_GUIManager.mc_MoneyBar.anim.ResetTrigger("show");
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("hide");

		// Restores the background behind the level, undoing Init's sortingOrder of 4.
		GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = -1;

		if (isRetryClick == true)
		{
			// Load Level
			if (GeneratorLevel.s_GeneratorLevel.isRandomLevel == true)
			{
				// Перейти на новый нужно серцо
				PriceData energy_arcada_price = StoreData.GetInstance().GetPriceDataAt_sID("energy_start_arcada");
				
				// Only arcade retries without unlimited energy deduct energy; campaign retries
				// restart for free here.
				if (GameCore.s_GameCore.user_unlim_energy == 0)
				{
					GameCore.s_GameCore.SaveEnergyMinus(energy_arcada_price.price_pack);
					
					GUIManager.s_GUIManager.mc_EnergyBar.Init(true);
				}
				
			}
			
			GUIManager.s_GUIManager.RestartGame();
		}
		else if (isNextClick == true)
		{
			GUIManager.s_GUIManager.NextLevelGame();
		}
		else if (isMenuClick == true)
		{
			// Leaving an arcade level for the menu costs the same arcade energy as a retry, unless
			// energy is unlimited.
			if ((GameCore.s_GameCore.user_unlim_energy == 0) && GeneratorLevel.s_GeneratorLevel.isRandomLevel == true)
			{
				PriceData energy_arcada_price = StoreData.GetInstance().GetPriceDataAt_sID("energy_start_arcada");
								
				GameCore.s_GameCore.SaveEnergyMinus(energy_arcada_price.price_pack);
							
				GUIManager.s_GUIManager.mc_EnergyBar.Init(true);
			}

			GUIManager.s_GUIManager.StartMenu();
		}
	}
}
