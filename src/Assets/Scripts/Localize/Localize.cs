/*
 * Chooses the game language once and returns localized text and sprites by id. On the first run,
 * Awake picks RU for Russian, Belarusian or Ukrainian system languages and EN otherwise, and saves
 * the choice in PlayerPrefs. Later runs reuse the saved value.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocalizeData
{
	[HideInInspector]
	public Localize.LanguageType langType = Localize.LanguageType.RU;
	public Sprite ru_im;
	public Sprite en_im;
	
	public string ru_txt;
	public string en_txt;

	public string d_id = string.Empty;


	public Sprite GetLangSprite()
	{
	   // Any language other than RU, NONE included, returns the English asset.
	   if (langType == Localize.LanguageType.RU) return ru_im;
	   else return en_im;
	}

	public string GetLangText()
	{
		if (langType == Localize.LanguageType.RU) return ru_txt;
		else return en_txt;
	}

};
public class Localize : MonoBehaviour {



	public enum LanguageType {NONE,EN,RU};

	public static Localize instance;
	public List<LocalizeData> listLocalizeDates = new List<LocalizeData>();
	public LanguageType currentLanguage = LanguageType.EN;

	public static Localize GetInstance(){return instance;}


	void Awake()
	{
		instance = this;

		print (Application.systemLanguage);
		int CheckLocalize = PlayerPrefs.GetInt("Localize", 0);

		// 0 is the value of LanguageType.NONE, so a missing preference means no language has been
		// chosen yet.
		if(CheckLocalize == 0)
	 	{
			if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian
			    || Application.systemLanguage == SystemLanguage.Ukrainian) {
				currentLanguage = LanguageType.RU;
			} else
				currentLanguage = LanguageType.EN;

			PlayerPrefs.SetInt ("Localize", (int)currentLanguage);
		} 
		else 
		{
		   currentLanguage = (LanguageType)CheckLocalize;
		}
	}

	public LocalizeData GetLocalizeData(string _id)
	{
		foreach (LocalizeData lc in listLocalizeDates) 
		{
			if(lc.d_id == _id)
				{lc.langType = currentLanguage; return lc;}
		}
		return null;
	}

}
