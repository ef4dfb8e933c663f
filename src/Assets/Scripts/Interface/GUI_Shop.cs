/*
 * Runs the shop window, with tabs for coin packs, energy packs and free energy. Init hides the
 * menu or level overlays for the current menu status, shows the energy and money bars and
 * relocalizes if needed. Tab methods swap panels and fill the blocks from StoreData entries. Coin
 * and unlimited-energy purchases go through GoogleBillingManager, and their *Result methods credit
 * the player. Energy is bought with gold. Free-energy banners use PlayerPrefs states and an
 * Android package check. CloseFinish undoes Init's overlay changes and opens any queued window.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Shop : MonoBehaviour {
	public static GUI_Shop instance;
	
	public static GUI_Shop GetInstance()
	{
		return GUI_Shop.instance;
	}
	
	void Awake()
	{
		GUI_Shop.instance = this;
	}

	public GUIManagerAction thisMenegeAction;
	
	public GUI_Shop_block coin_block_1;
	public GUI_Shop_block coin_block_2;
	public GUI_Shop_block coin_block_3;
	public GUI_Shop_block coin_block_4;
	public GUI_Shop_block coin_block_5;
	public GUI_Shop_block energy_block_1;
	public GUI_Shop_block energy_block_2;
	public GUI_Shop_block energy_block_3;
	public GUI_Shop_block energy_block_4;
	public GUI_Shop_block energy_block_5;

	public Image coin_title_img;
	public Image energy_title_img;

	public Image energyfree_title_img;
	public Image unlimitenergy_title_img;
	public Text unlimitenergy_price_txt;
	
	public Image energyfree_zigzag_img;
	public Image energyfree_flow_img;

	public GameObject tab_coin_active;
	public GameObject tab_energy_active;
	public GameObject tab_energyfree_active;

	public GameObject panel_coin;
	public GameObject panel_energy;
	public GameObject panel_energyfree;
	public GameObject panel_stock;

	public GameObject banner_zigzag;
	public GameObject banner_flow;

	public GameObject banner_zigzag_btn;
	public GameObject banner_flow_btn;
	
	public string bundleID_zigzag;
	public string bundleID_flow;

	/// <summary>
	/// Window to open once this one has finished closing; CloseFinish resets it to None after use.
	/// </summary>
	public GUI_Manager.WindowType open_after_close = GUI_Manager.WindowType.None;

	/// <summary>
	/// Language the window was last localized for; LocalizeWindow also sets panel_stock, so it only
	/// reruns when the language changes.
	/// </summary>
	private Localize.LanguageType lang_window = Localize.LanguageType.NONE;
		
	// Use this for initialization
	public void Init () 
	{
		// Panel for Menu
		if (GameCore.s_GameCore.current_menu_status == GameCore.MenuStatusType.TITLE)
		{
			// Hide Like And Settings
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Title_GUI.anim_likeAndSetting.SetTrigger("hide");
		}
		
		// Each menu status hides its own overlay here, and CloseFinish shows the same one again.
		if (GameCore.s_GameCore.current_menu_status == GameCore.MenuStatusType.START)
		{
			// Hide Rating
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger("hide");
		}
		
		// During play the top panel is hidden and the background's sorting order raised;
		// CloseFinish lowers it back to -1.
		if (GameCore.s_GameCore.current_menu_status == GameCore.MenuStatusType.PLAY)
		{
			GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelHide();
			GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = 4;
		}
		
		// Init(false) here, whereas CloseFinish may call Init(true) on the energy bar.
		GUIManager.s_GUIManager.mc_EnergyBar.anim.SetTrigger("show");
		GUIManager.s_GUIManager.mc_EnergyBar.Init(false);
		
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("show");
		GUIManager.s_GUIManager.mc_MoneyBar.Init(false);

		// Local
		if (lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			
			this.LocalizeWindow();
		}
	}

	public void InitCoin()
	{
		TabCoin();
	}

	public void InitEnergy()
	{
		TabEnergy();
	}

	void LocalizeWindow()
	{
		// A value of 1 means unlimited energy is owned, so the offer panel is hidden and its price
		// is not read.
		if (GameCore.s_GameCore.user_unlim_energy == 1)
		{
			panel_stock.SetActive(false);
		}
		else
		{
			panel_stock.SetActive(true);
			
			// Get Price
			unlimitenergy_price_txt.text = "" + StoreData.GetInstance().GetPriceDataAt_sID("unlim_energy").price_price + "$";
		}

		coin_title_img.sprite = Localize.GetInstance().GetLocalizeData("shop_coin_title").GetLangSprite();
		energy_title_img.sprite = Localize.GetInstance().GetLocalizeData("shop_energy_title").GetLangSprite();

		unlimitenergy_title_img.sprite = Localize.GetInstance().GetLocalizeData("shop_unlim_energy").GetLangSprite();

		energyfree_title_img.sprite = Localize.GetInstance().GetLocalizeData("shop_free_energy").GetLangSprite();

		energyfree_zigzag_img.sprite = Localize.GetInstance().GetLocalizeData("shop_free_energy_zigzag").GetLangSprite();
		energyfree_flow_img.sprite = Localize.GetInstance().GetLocalizeData("shop_free_energy_flow").GetLangSprite();

		// COntrol
		coin_block_1.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		coin_block_2.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		coin_block_3.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		coin_block_4.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		coin_block_5.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();

		energy_block_1.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		energy_block_2.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		energy_block_3.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		energy_block_4.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
		energy_block_5.sale_img.sprite = Localize.GetInstance().GetLocalizeData("shop_sale").GetLangSprite();
	}

	/// <summary>
	/// Shows only the coin tab and panel, then fills the five coin blocks from StoreData ids
	/// "coin_1" to "coin_5".
	/// </summary>
	public void TabCoin()
	{
		tab_coin_active.SetActive(true);
		tab_energy_active.SetActive(false);
		tab_energyfree_active.SetActive(false);

		panel_coin.SetActive(true);
		panel_energy.SetActive(false);
		panel_energyfree.SetActive(false);

		PriceData price = null;

		price = StoreData.GetInstance().GetPriceDataAt_sID("coin_1");
		coin_block_1.SetPack(price.price_pack);
		// Coin packs cost real money, so a "$" is appended, e.g. price 0.99 shows "0.99$".
		coin_block_1.SetPrice(""+price.price_price + "$");
		coin_block_1.SetStock(price.sale_count);

		price = StoreData.GetInstance().GetPriceDataAt_sID("coin_2");
		coin_block_2.SetPack(price.price_pack);
		coin_block_2.SetPrice(""+ price.price_price + "$");
		coin_block_2.SetStock(price.sale_count);

		price = StoreData.GetInstance().GetPriceDataAt_sID("coin_3");
		coin_block_3.SetPack(price.price_pack);
		coin_block_3.SetPrice(""+ price.price_price + "$");
		coin_block_3.SetStock(price.sale_count);

		price = StoreData.GetInstance().GetPriceDataAt_sID("coin_4");
		coin_block_4.SetPack(price.price_pack);
		coin_block_4.SetPrice(""+ price.price_price + "$");
		coin_block_4.SetStock(price.sale_count);

		price = StoreData.GetInstance().GetPriceDataAt_sID("coin_5");
		coin_block_5.SetPack(price.price_pack);
		coin_block_5.SetPrice(""+ price.price_price + "$");
		coin_block_5.SetStock(price.sale_count);
	}

	/// <summary>
	/// Same layout as TabCoin but for ids "energy_1" to "energy_5".
	/// </summary>
	public void TabEnergy()
	{
		tab_coin_active.SetActive(false);
		tab_energy_active.SetActive(true);
		tab_energyfree_active.SetActive(false);
		
		panel_coin.SetActive(false);
		panel_energy.SetActive(true);
		panel_energyfree.SetActive(false);
		
		PriceData price = null;
		
		price = StoreData.GetInstance().GetPriceDataAt_sID("energy_1");
		energy_block_1.SetPack(price.price_pack);
		// No "$" here: EnergyBuy pays for energy with gold, so price_price is a gold amount.
		energy_block_1.SetPrice(""+price.price_price);
		energy_block_1.SetStock(price.sale_count);
		
		price = StoreData.GetInstance().GetPriceDataAt_sID("energy_2");
		energy_block_2.SetPack(price.price_pack);
		energy_block_2.SetPrice(""+ price.price_price);
		energy_block_2.SetStock(price.sale_count);
		
		price = StoreData.GetInstance().GetPriceDataAt_sID("energy_3");
		energy_block_3.SetPack(price.price_pack);
		energy_block_3.SetPrice(""+ price.price_price );
		energy_block_3.SetStock(price.sale_count);
		
		price = StoreData.GetInstance().GetPriceDataAt_sID("energy_4");
		energy_block_4.SetPack(price.price_pack);
		energy_block_4.SetPrice(""+ price.price_price);
		energy_block_4.SetStock(price.sale_count);
		
		price = StoreData.GetInstance().GetPriceDataAt_sID("energy_5");
		energy_block_5.SetPack(price.price_pack);

		energy_block_5.SetPrice(""+ price.price_price);
		energy_block_5.SetStock(price.sale_count);
	}

	/// <summary>
	/// Shows the free-energy tab and recomputes its banners from the saved install states.
	/// </summary>
	public void TabEnergyFree()
	{
		tab_coin_active.SetActive(false);
		tab_energy_active.SetActive(false);
		tab_energyfree_active.SetActive(true);
		
		panel_coin.SetActive(false);
		panel_energy.SetActive(false);
		panel_energyfree.SetActive(true);

		UpdateFreeEnergyBunner();
	}

	/// <summary>
	/// Starts a billing purchase for the entry's billing_id; gold is credited later by
	/// CoinBuyResult, which looks the entry up by that billing id.
	/// </summary>
	public void CoinBuy(string _id)
	{
		PriceData pd = StoreData.GetInstance().GetPriceDataAt_sID(_id);
		
		// Buy Submition
		if (pd != null)
			GoogleBillingManager.purchase(pd.billing_id);
	}

	public void CoinBuyResult(string _id)
	{
		PriceData pd = StoreData.GetInstance().GetPriceDataAt_billingID(_id);
		
		if (pd != null)
		{
			// Adds price_pack gold, e.g. a pack of 500 raises 1200 gold to 1700.
			GameCore.s_GameCore.user_gold += pd.price_pack;
			
			GUIManager.s_GUIManager.mc_MoneyBar.Init(false);
		}

	}

	/// <summary>
	/// Pays price_price gold for price_pack energy. With 50 gold and a price of 80 it returns with
	/// nothing changed. With 100 gold the player keeps 20 and gains the pack.
	/// </summary>
	public void EnergyBuy(string _id)
	{
		PriceData pd = StoreData.GetInstance().GetPriceDataAt_sID(_id);
		
		// Buy Submition
		if (pd != null)
		{
			if (GameCore.s_GameCore.user_gold < pd.price_price)
			{
				return;
			}
			
			GameCore.s_GameCore.user_gold -= pd.price_price;
			
			GameCore.s_GameCore.SaveEnergyPlus(pd.price_pack);

			// Update Bars
			GUIManager.s_GUIManager.mc_MoneyBar.Init(false);
			GUIManager.s_GUIManager.mc_EnergyBar.Init(false);
		}
	}
	
	public void StockBuy()
	{
		// Buys a fixed billing product id; StockBuyResult grants the result.
		GoogleBillingManager.purchase("pay_endless_energy");
	}
	
	/// <summary>
	/// Saves unlimited energy, sets the in-memory flag to 1, refreshes both bars and hides the
	/// offer panel.
	/// </summary>
	public void StockBuyResult()
	{
		SaveGameManager.s_SaveGameManager.SaveUnlimEnergy();
			
		// Energy to Infinity
		GameCore.s_GameCore.user_unlim_energy = 1;

		GUIManager.s_GUIManager.mc_MoneyBar.Init(false);
		GUIManager.s_GUIManager.mc_EnergyBar.Init(false);
		
		// Prefs Block
		panel_stock.SetActive(false);
	}

	public void FreeEnergyOpenUrl(string bundleId)
	{
			SoundsController.GetInstance().PlaySingle(SoundsController.Track.InterfaceClick);
		
			// Opens the app's store page through the market: scheme, which needs a store app to
			// handle it.
			Application.OpenURL("market://details?id="+bundleId);
	}
	
	/// <summary>
	/// Marks the bundle id's preference as 2 and grants 100 energy. UpdateFreeEnergyBunner treats
	/// state 2 as claimed and hides both the banner and its button for the keys it reads.
	/// </summary>
	public void FreeEnergyPush(string bundleId)
	{
		SoundsController.GetInstance().PlaySingle(SoundsController.Track.InterfaceClick);
		
		PlayerPrefs.SetInt(bundleId, 2);
		
		GameCore.s_GameCore.SaveEnergyPlus(100);
		
		UpdateFreeEnergyBunner();

	}

	public void Close()
	{
		thisMenegeAction.CloseClick();
	}
	
	public void CloseFinish()
	{
		// The energy bar stays, re-initialized, only while the start or level-select menu is
		// active; otherwise it is deactivated.
		if (GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.gameObject.activeSelf ||
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gameObject.activeSelf)
			GUIManager.s_GUIManager.mc_EnergyBar.Init(true);
		else
			GUIManager.s_GUIManager.mc_EnergyBar.gameObject.SetActive(false);

		// Both bars get the hide trigger in every case, after the lines above.
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("hide");
		GUIManager.s_GUIManager.mc_EnergyBar.anim.SetTrigger("hide");
		
		if (GameCore.s_GameCore.current_menu_status == GameCore.MenuStatusType.TITLE)
		{
			// Show Menu LIke And Settings
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Title_GUI.anim_likeAndSetting.SetTrigger("show");
		}
		
		if (GameCore.s_GameCore.current_menu_status == GameCore.MenuStatusType.START)
		{
			// Show Rating
			GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger("show");
		}
		
		// The level overlay returns only if no Pause, GameOver or Victory window is open, because
		// those keep the level covered.
		if (GameCore.s_GameCore.current_menu_status == GameCore.MenuStatusType.PLAY)
			if (!GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.Pause) && 
			   !GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.GameOver) &&
			   !GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.Victory))
			{
				GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelShow();
				GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = -1;
			}
			
		if (open_after_close != GUI_Manager.WindowType.None)
		{
			GUI_Manager.GetInstance().OpenWindow(open_after_close);
			open_after_close = GUI_Manager.WindowType.None;
		}
	}

	// PROG Part
	private void OnApplicationFocus(bool focusStatus) 
	{
		// Runs on every focus change, so returning from the store after installing an app updates
		// the banners.
		UpdateFreeEnergyBunner();
	}
	
	/// <summary>
	/// Each banner uses a PlayerPrefs state. State 0 means unchecked: the banner is shown, and if
	/// the app is installed the button appears too and the state becomes 1. State 1 shows both the
	/// banner and its button. State 2 hides both. Any other value leaves them untouched.
	/// </summary>
	public void UpdateFreeEnergyBunner()
	{
		int bundleIdIsInstall_zigzag =  PlayerPrefs.GetInt("com.AlriTix.ZigZagPortal", 0);
		int bundleIdIsInstall_flow =  PlayerPrefs.GetInt("com.AlriTix.FlowDots", 0);
		
		// ZigZag
		if (bundleIdIsInstall_zigzag == 0)
		{
			if (GetApplicationInstalled(bundleID_zigzag))
			{
				banner_zigzag.SetActive(true);
				banner_zigzag_btn.SetActive(true);
				
				PlayerPrefs.SetInt("com.AlriTix.ZigZagPortal", 1);
			}
			else
			{
				banner_zigzag.SetActive(true);
			}
		}
		else if (bundleIdIsInstall_zigzag == 1)
		{
			banner_zigzag.SetActive(true);
			banner_zigzag_btn.SetActive(true);
		}
		else if (bundleIdIsInstall_zigzag == 2)
		{
			banner_zigzag.SetActive(false);
			banner_zigzag_btn.SetActive(false);
		}
		
		// Flow Game
		if (bundleIdIsInstall_flow == 0)
		{
			if (GetApplicationInstalled(bundleID_flow))
			{
				banner_flow.SetActive(true);
				banner_flow_btn.SetActive(true);
				
				PlayerPrefs.SetInt("com.AlriTix.FlowDots", 1);
			}
			else
			{
				banner_flow.SetActive(true);
			}
		}
		else if (bundleIdIsInstall_flow == 1)
		{
			banner_flow.SetActive(true);
			banner_flow_btn.SetActive(true);
		}
		else if (bundleIdIsInstall_flow == 2)
		{
			banner_flow.SetActive(false);
			banner_flow_btn.SetActive(false);
		}
	}
	
	/// <summary>
	/// Asks the Android PackageManager of Unity's current activity for the package's launch intent.
	/// A null result or an exception counts as not installed. It relies on Android Java classes, so
	/// it works only on Android.
	/// </summary>
	private bool GetApplicationInstalled(string bundleID)
	{
		AndroidJavaClass customLauncher = new AndroidJavaClass("com.unity3d.player.UnityPlayer");              
		AndroidJavaObject current_activity = customLauncher.GetStatic<AndroidJavaObject>("currentActivity");            
		           
		// Get Packages
		AndroidJavaObject package_manager = current_activity.Call<AndroidJavaObject>("getPackageManager");              
		
		AndroidJavaObject launch_intent = null;
		
		try {
			launch_intent = package_manager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
		} catch (System.Exception) {
		}
		
		if (launch_intent == null)
		{
			return false;
		}
		else                            
		{
			return true;
		}
	}
}
