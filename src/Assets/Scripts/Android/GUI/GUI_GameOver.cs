/*
 * Runs the game-over window. Init records a new best score, shows the money bar, fills in the
 * retry and extra-clicks prices from StoreData, may show an interstitial ad, and localizes the
 * buttons. The button handlers only set a flag and ask thisMenegeAction to close; CloseFinish runs
 * after the close and acts on that flag. The options are: restart the level, spend gold on extra
 * clicks and resume, or charge energy and return to the menu. GameCore.isEnergyGameOverSwop limits
 * the energy charge to once across these paths.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUI_GameOver : MonoBehaviour {

	public GUIManagerAction thisMenegeAction;

	public Text title_txt;
	public Image addclick_btn_img;
	public Image retray_btn_img;
	public Image menu_btn_img;
	public Image retry_core_img;
	public Image addclick_coin_img;
	public Text retray_price_txt;
	public Text add_hod_price_txt;
	bool isRetryClick;
	bool isBonusBuyClick;
	public static GUI_GameOver instance;
	public static GUI_GameOver GetInstance(){
		return instance;
	}
	
	void Awake (){
		instance = this;
	}
	public void Init(){
		// Clears both choice flags so a choice from an earlier game over does not carry into this
		// one.
		isRetryClick = false;
		isBonusBuyClick = false;
		GUIManager.s_GUIManager.mc_LevelGUI.mc_BossMessage.HideMessageCross();
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("show");
		GUIManager.s_GUIManager.mc_MoneyBar.Init(false,false);
		// The level background's sorting order is 4 while this window is up; the extra-clicks
		// purchase in CloseFinish sets it back to -1.
		GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = 4;
		
		// A score above the saved best is saved at once and flagged as a record for the start
		// menu.
		if(GameCore.s_GameCore.user_score>SaveGameManager.s_SaveGameManager.LoadScore())
		{
			SaveGameManager.s_SaveGameManager.SaveScore(GameCore.s_GameCore.user_score);
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.isRecord = true;
		}

		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelHide();

		// Normal levels price a retry under retry_hod and random levels under energy_start_arcada;
		// CloseFinish picks the same id when it charges.
		string _price_id = "retry_hod";
		if(GeneratorLevel.s_GeneratorLevel.isRandomLevel)
		{
			_price_id = "energy_start_arcada";
		}

		PriceData _price_energy_data_start = StoreData.GetInstance().GetPriceDataAt_sID(_price_id);
		retray_price_txt.text = string.Empty+_price_energy_data_start.price_pack;
		// The retry is free, and its price hidden, with unlimited energy or on a normal level
		// whose zone is not beyond the last completed level. CloseFinish tests the same condition.
		if(GameCore.s_GameCore.user_unlim_energy == 1 || (!GeneratorLevel.s_GeneratorLevel.isRandomLevel && SaveGameManager.s_SaveGameManager.GetLastLevelComplete()>=GeneratorLevel.s_GeneratorLevel.current_zone_id))
		{
			retray_price_txt.gameObject.SetActive(false);
			retry_core_img.gameObject.SetActive(false);
		}
		else
		{
			retray_price_txt.gameObject.SetActive(true);
			retry_core_img.gameObject.SetActive(true);
		}
		
		PriceData _price_coin_data_start = StoreData.GetInstance().GetPriceDataAt_sID("add_hod");
		add_hod_price_txt.text = string.Empty+_price_coin_data_start.price_pack;
		// The extra-clicks price shows only while stat_zombie_in_zone is above zero, the same test
		// BuyHod applies before accepting the click.
		if(GeneratorLevel.s_GeneratorLevel.stat_zombie_in_zone >0)
		{
			add_hod_price_txt.gameObject.SetActive(true);
			addclick_coin_img.gameObject.SetActive(true);
		}
		else
		{
			add_hod_price_txt.gameObject.SetActive(false);
			addclick_coin_img.gameObject.SetActive(false);
		}

		// An interstitial ad is shown on random levels, or on normal levels once more than 10
		// levels have been completed.
		if(GeneratorLevel.s_GeneratorLevel.isRandomLevel || SaveGameManager.s_SaveGameManager.GetLastLevelComplete()>10)
		{
			GoogleAdMobManager.GetInstance().ShowInterstitialAd();
		}

		LocalizeWindow();
	}
	
	#region LOCALIZE
	void LocalizeWindow(){
		title_txt.text = Localize.GetInstance().GetLocalizeData("gameower_title").GetLangText();

		if(GeneratorLevel.s_GeneratorLevel.isRandomLevel)
		{
			addclick_btn_img.sprite = Localize.GetInstance().GetLocalizeData("gameover_addclick_arcada_btn").GetLangSprite();
		}
		else
		{
			if(GeneratorLevel.s_GeneratorLevel.stat_zombie_in_zone >0)
			{
				addclick_btn_img.sprite = Localize.GetInstance().GetLocalizeData("gameover_addclick_pazzle_btn").GetLangSprite();
			}
			else
			{
				addclick_btn_img.sprite = Localize.GetInstance().GetLocalizeData("gameover_addclick_crash_btn").GetLangSprite();
			}
		}
		retray_btn_img.sprite = Localize.GetInstance().GetLocalizeData("gameower_retray_btn").GetLangSprite();
		menu_btn_img.sprite = Localize.GetInstance().GetLocalizeData("gameower_menu_btn").GetLangSprite();

	}
	#endregion
	public void Retray(){
		isRetryClick = true;
		thisMenegeAction.CloseClick();
	}

	public void BuyHod(){
		if(GeneratorLevel.s_GeneratorLevel.stat_zombie_in_zone >0)
		{
			isBonusBuyClick = true;
			thisMenegeAction.CloseClick();
		}
	}

	public void CloseAndReturnMenu(){
		thisMenegeAction.CloseClick();
	}

	public void CloseFinish(){
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("hide");

		if(isRetryClick)
		{
			if(GameCore.s_GameCore.user_unlim_energy == 1 || (!GeneratorLevel.s_GeneratorLevel.isRandomLevel && SaveGameManager.s_SaveGameManager.GetLastLevelComplete()>=GeneratorLevel.s_GeneratorLevel.current_zone_id))
			{
				GUIManager.s_GUIManager.RestartGame();
			}
			else
			{
				string _price_id = "retry_hod";
				if(GeneratorLevel.s_GeneratorLevel.isRandomLevel)
				{
					_price_id = "energy_start_arcada";
				}

				PriceData _price_energy_data_start = StoreData.GetInstance().GetPriceDataAt_sID(_price_id);


				// The energy charge and energy bar refresh happen only while isEnergyGameOverSwop
				// is false, and this branch sets it, so a later pass through here or through the
				// menu branch does not charge again.
				if(!GameCore.s_GameCore.isEnergyGameOverSwop)
				{
					GameCore.s_GameCore.SaveEnergyMinus(_price_energy_data_start.price_pack);
					GUIManager.s_GUIManager.mc_EnergyBar.Init(true);
					GameCore.s_GameCore.isEnergyGameOverSwop = true;
				}

				// The test uses the energy left after any charge. Below the price, the energy shop
				// opens and is set to reopen this window when it closes; otherwise the level
				// restarts.
				if(GameCore.s_GameCore.user_energy<_price_energy_data_start.price_pack)
				{
					
					GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Shop);
					GUI_Shop.GetInstance().open_after_close = GUI_Manager.WindowType.GameOver;
					GUI_Shop.GetInstance().InitEnergy();
				}
				else
				{
					GUIManager.s_GUIManager.RestartGame();
				}
			}
		}
		else if(isBonusBuyClick)
		{
			PriceData _price_coin_data_start = StoreData.GetInstance().GetPriceDataAt_sID("add_hod");
			// Without enough gold, the coin shop opens and returns here on close. Otherwise the
			// gold is spent and play resumes with extra clicks: 7 on random levels, 3 on normal
			// ones.
			if(GameCore.s_GameCore.user_gold<_price_coin_data_start.price_pack)
			{
				
				GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Shop);
				GUI_Shop.GetInstance().open_after_close = GUI_Manager.WindowType.GameOver;
				GUI_Shop.GetInstance().InitCoin();
			}
			else
			{
				GameCore.s_GameCore.user_gold -=_price_coin_data_start.price_pack;
				// The money bar's Init also saves the reduced gold.
				GUIManager.s_GUIManager.mc_MoneyBar.Init(false,false);
				GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = -1;

				if(GeneratorLevel.s_GeneratorLevel.isRandomLevel)
				{
					GeneratorLevel.s_GeneratorLevel.stat_click_user +=7;
				}
				else
				{
					GeneratorLevel.s_GeneratorLevel.stat_click_user +=3;
				}
				
				
				GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelShow();

				GameCore.s_GameCore.StartLevelMonitor();
			}
		}
		else
		{
			// Returning to the menu charges the level's energy price unless a retry attempt has
			// already charged it.
			if(!GameCore.s_GameCore.isEnergyGameOverSwop)
			{
				string _price_id = "energy_start_arcada";
				if(!GeneratorLevel.s_GeneratorLevel.isRandomLevel)
				{
					_price_id = "retry_hod";
				}

				PriceData _price_energy_data_start = StoreData.GetInstance().GetPriceDataAt_sID(_price_id);
				GameCore.s_GameCore.SaveEnergyMinus(_price_energy_data_start.price_pack);
				GUIManager.s_GUIManager.mc_EnergyBar.Init(true);
			}

			GUIManager.s_GUIManager.StartMenu();
		}
	}


}
