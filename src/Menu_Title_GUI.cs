/*
 * Runs the title screen. Its buttons open settings or the shop, launch Android store and share
 * intents, or hide the title to move to the start menu. LocalizeWindow redraws the saved best
 * score on every call, but reloads the button sprites only when the language has changed since it
 * last ran. SetScore draws numbers of one to five digits with one sprite per digit, centred on
 * zero and 0.5 units apart.
 */
using UnityEngine;

public class Menu_Title_GUI : MonoBehaviour {

	public Animator            anim;
	public Animator            anim_likeAndSetting;
	/// <summary>
	/// play_btn_spr, shop_btn_spr and score_spr get a per-language sprite from Localize.
	/// </summary>
	public SpriteRenderer      play_btn_spr;
	public SpriteRenderer      shop_btn_spr;
	public SpriteRenderer      score_spr;
	/// <summary>
	/// count_en_1 to count_en_5 hold the digits from left to right, and the unused ones are hidden.
	/// </summary>
	public SpriteRenderer      count_en_1;
	
	public SpriteRenderer      count_en_2;
	public SpriteRenderer      count_en_3;
	public SpriteRenderer      count_en_4;
	public SpriteRenderer      count_en_5;
	
	
	/// <summary>
	/// The language the sprites were last loaded for; compared in LocalizeWindow to skip repeat
	/// loads.
	/// </summary>
	private Localize.LanguageType   lang_window;

	public void SettingWindowOpen () 
	{
        GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Settings);
	}
	
	public void Like() {
		
		SoundsController.GetInstance().PlaySingle( SoundsController.Track.InterfaceClick );		
		// Opens the app's own store page through the Android market URI scheme.
		Application.OpenURL("market://details?id=com.AldaNex.ZombieBlast");
	}

	public void Share () {
		
		SoundsController.GetInstance().PlaySingle( SoundsController.Track.InterfaceClick );	
		string titleTxt = "Zombie Blast"; 
		string msgTxt   = "Let's play with me Zombie Blast it's amazing game!' ";
		
		// On Russian, Belarusian or Ukrainian systems only the message becomes Russian; the title
		// stays the same.
		if( Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian )
		{
			titleTxt = "Zombie Blast"; 
			msgTxt   = "Давай играть в 'Zombie Blast'! Отличная игра! ";
		}
		
		// The store link is added after the localized message and sent with the title to the
		// Android share intent.
		bool store = AndroidSocialGate.StartShareIntent( titleTxt, msgTxt + " https://play.google.com/store/apps/details?id=com.AldaNex.ZombieBlast", string.Empty );
	}
	
	public void MoreGame() {
		
		SoundsController.GetInstance().PlaySingle( SoundsController.Track.InterfaceClick );
		
		Application.OpenURL("market://search?q=pub:Example Studio");
	}

	public void OpenStartMenu_btn_click ()
	{
		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.LocalizeWindow();
		// Hides the title and the like/settings panels. The START status makes GameCore's Escape
		// handling return to the title.
		anim.SetTrigger( "hide" );
		anim_likeAndSetting.SetTrigger( "hide" );
		GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.START;
	}
	
	public void EventStartMenu_show () 
	{
		// Triggers the show animations of the start menu, its rating panel and the energy bar.
		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim.SetTrigger( "show" );
		GUIManager.s_GUIManager.mc_EnergyBar.anim.SetTrigger( "show" );
		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger( "show" );
	}

	public void LocalizeWindow ()
	{	
		// The score is set before the language check, so it refreshes even when the language is
		// unchanged.
		SetScore( SaveGameManager.s_SaveGameManager.LoadScore() );
		
		if( lang_window == Localize.GetInstance().currentLanguage ) return;
		lang_window = Localize.GetInstance().currentLanguage;
		
		play_btn_spr.sprite  = Localize.GetInstance().GetLocalizeData( "play_btn_spr" ).GetLangSprite();
		shop_btn_spr.sprite  = Localize.GetInstance().GetLocalizeData( "shop_btn_spr" ).GetLangSprite();
		score_spr.sprite     = Localize.GetInstance().GetLocalizeData( "score_spr" ).GetLangSprite();
	}
	
	public void ShopOpen ()
	{
        GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Shop);
		// The coin display is set up after the shop window has been opened.
		GUI_Shop.GetInstance().InitCoin();
	}

	public void SetScore ( int _num )
	{
		// Splits the number into characters. For example, 1234 gives "1234", which shows four
		// sprites at x = -0.75, -0.25, 0.25 and 0.75. A number with six or more digits matches no
		// branch and leaves the previous digits on screen.
		string number = _num.ToString();
		
		print( "Score: " + number );

		if ( number.Length == 1 )
		{
			count_en_1.gameObject.SetActive( true );
			count_en_2.gameObject.SetActive( false );
			count_en_3.gameObject.SetActive( false );
			count_en_4.gameObject.SetActive( false );
			count_en_5.gameObject.SetActive( false );
			
			// With one digit, _num itself is that digit, so it is passed directly.
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum( _num, GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_1.transform.localPosition = new Vector3(0.0f, 0, 0);
		}
		else if(number.Length == 2)
		{
			count_en_1.gameObject.SetActive( true );
			count_en_2.gameObject.SetActive( true );
			count_en_3.gameObject.SetActive( false );
			count_en_4.gameObject.SetActive( false );
			count_en_5.gameObject.SetActive( false );

			string num_1 = number.Substring(0, 1);
			string num_2 = number.Substring(1, 1);	

			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_1 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_2 ), GUIManager.NumberSpriteType.BLUE_BIG );
			
			// Each count places digits 0.5 apart, centred on zero: two digits sit at ±0.25, three
			// at -0.5, 0 and 0.5.
			count_en_1.transform.localPosition = new Vector3(-0.25f, 0, 0);
			count_en_2.transform.localPosition = new Vector3(0.25f, 0, 0);
		}
		else if(number.Length == 3)
		{
			count_en_1.gameObject.SetActive( true );
			count_en_2.gameObject.SetActive( true );
			count_en_3.gameObject.SetActive( true );
			count_en_4.gameObject.SetActive( false );
			count_en_5.gameObject.SetActive( false );

			string num_1 = number.Substring(0, 1);
			string num_2 = number.Substring(1, 1);
			string num_3 = number.Substring(2, 1);

			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_1 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_2 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_3 ), GUIManager.NumberSpriteType.BLUE_BIG );
			
			count_en_1.transform.localPosition = new Vector3(-0.5f, 0, 0);
			count_en_2.transform.localPosition = new Vector3(0, 0, 0);
			count_en_3.transform.localPosition = new Vector3(0.5f, 0, 0);
		}
		else if(number.Length == 4)
		{
			count_en_1.gameObject.SetActive( true );
			count_en_2.gameObject.SetActive( true );
			count_en_3.gameObject.SetActive( true );
			count_en_4.gameObject.SetActive( true );
			count_en_5.gameObject.SetActive( false );

			string num_1 = number.Substring(0, 1);
			string num_2 = number.Substring(1, 1);
			string num_3 = number.Substring(2, 1);
			string num_4 = number.Substring(3, 1);

			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_1 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_2 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_3 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_4.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_4 ), GUIManager.NumberSpriteType.BLUE_BIG );

			count_en_1.transform.localPosition = new Vector3(-0.75f, 0, 0);
			count_en_2.transform.localPosition = new Vector3(-0.25f, 0, 0);
			count_en_3.transform.localPosition = new Vector3(0.25f, 0, 0);
			count_en_4.transform.localPosition = new Vector3(0.75f, 0, 0);
		}
		else if(number.Length == 5)
		{
			count_en_1.gameObject.SetActive( true );
			count_en_2.gameObject.SetActive( true );
			count_en_3.gameObject.SetActive( true );
			count_en_4.gameObject.SetActive( true );
			count_en_5.gameObject.SetActive( true );

			string num_1 = number.Substring(0, 1);
			string num_2 = number.Substring(1, 1);
			string num_3 = number.Substring(2, 1);
			string num_4 = number.Substring(3, 1);
			string num_5 = number.Substring(4, 1);

			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_1 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_2 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_3 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_4.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_4 ), GUIManager.NumberSpriteType.BLUE_BIG );
			count_en_5.sprite = GUIManager.s_GUIManager.GetSpriteNum( int.Parse( num_5 ), GUIManager.NumberSpriteType.BLUE_BIG );

			count_en_1.transform.localPosition = new Vector3(-1.0f, 0, 0);
			count_en_2.transform.localPosition = new Vector3(-0.5f, 0, 0);
			count_en_3.transform.localPosition = new Vector3(0, 0, 0);
			count_en_4.transform.localPosition = new Vector3(0.5f, 0, 0);
			count_en_5.transform.localPosition = new Vector3(1.0f, 0, 0);
		}
	}

}
