/*
 * Runs the settings window: the language choice, the localized images and the sound toggle. Init
 * and LangChange relocalize only when the language differs from the one cached in lang_window.
 * LocalizeWindow also refreshes the title menu's texts. LangChange persists the choice in
 * PlayerPrefs. SoundClick flips a local flag and sets the SoundsController mute flags to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Settings : MonoBehaviour {

	public GUIManagerAction thisMenegeAction;

	public Image lang_title_img;
	public Image lang_ru_img;
	public Image lang_en_img;
	public Image lang_ru_green_img;
	public Image lang_en_green_img;
	public Image ads_img;
	public Image sound_img;


	public Sprite sound_off_spr;
	public Sprite sound_on_spr;

	private Localize.LanguageType lang_window = Localize.LanguageType.NONE;

	public static GUI_Settings instance;
	public static GUI_Settings GetInstance()
	{
		return GUI_Settings.instance;
	}

	void Awake()
	{
		GUI_Settings.instance = this;
	}
	
	// Use this for initialization
	public void Init () 
	{
		print(Localize.GetInstance().currentLanguage);

		// Local
		if (lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			
			this.LocalizeWindow();
		}
	}


	void LocalizeWindow()
	{
		lang_title_img.sprite = Localize.GetInstance().GetLocalizeData("lang_title_img").GetLangSprite();
		lang_ru_img.sprite = Localize.GetInstance().GetLocalizeData("lang_ru_img").GetLangSprite();
		lang_en_img.sprite = Localize.GetInstance().GetLocalizeData("lang_en_img").GetLangSprite();

		ads_img.sprite = Localize.GetInstance().GetLocalizeData("ads_img").GetLangSprite();

		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Title_GUI.LocalizeWindow();

		// Only one highlight is visible at a time; alpha 1 shows it and alpha 0 hides it. Any
		// language other than EN highlights RU.
		if (Localize.GetInstance().currentLanguage == Localize.LanguageType.EN)
		{
			lang_en_green_img.color = new Color(1f,1f, 1f, 1f);
			lang_ru_green_img.color = new Color(1f,1f, 1f, 0f);
		}
		else
		{
			lang_en_green_img.color = new Color(1f,1f, 1f, 0f);
			lang_ru_green_img.color = new Color(1f,1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Starts true whatever the SoundsController flags hold, so the first click always mutes both
	/// sound and music.
	/// </summary>
	bool isSoundOn = true;

	public void SoundClick()
	{
		if (isSoundOn == true)
		{
			isSoundOn = false;
			SoundsController.GetInstance().isMuteSound = true;
			SoundsController.GetInstance().isMuteMusic = true;
			sound_img.sprite = sound_off_spr;
			print("off");
		}
		else
		{
			isSoundOn = true;
			SoundsController.GetInstance().isMuteSound = false;
			SoundsController.GetInstance().isMuteMusic = false;
			sound_img.sprite = sound_on_spr;
			print("on");
		}
	}

	/// <summary>
	/// An _id of 1 selects RU; any other value selects EN.
	/// </summary>
	public void LangChange(int _id)
	{
		if (_id == 1)
		{
			Localize.GetInstance().currentLanguage = Localize.LanguageType.RU;
			lang_en_green_img.color = new Color(1f,1f, 1f, 0f);
			lang_ru_green_img.color = new Color(1f,1f, 1f, 1f);
		}
		else
		{
			Localize.GetInstance().currentLanguage = Localize.LanguageType.EN;
			lang_en_green_img.color = new Color(1f,1f, 1f, 1f);
			lang_ru_green_img.color = new Color(1f,1f, 1f, 0f);
		}

		// Stored as the enum's integer value under the "Localize" key.
		PlayerPrefs.SetInt("Localize", (int)	Localize.GetInstance().currentLanguage);

		// The highlights are already set above; this only refreshes images when the language
		// actually changed.
		if (lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			
			this.LocalizeWindow();
		}
	}

	public void RemoveAdResult()
	{
	}

	public void Close()
	{
		thisMenegeAction.CloseClick();
	}

	public void CloseFinish()
	{

	}

}
