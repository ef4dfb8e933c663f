/*
 * Shows a last-level notice that closes itself after four seconds through Invoke. Close cancels
 * the pending Invoke, so the timer and a manual close cannot both fire. The title is relocalized
 * only when the current language differs from the one cached in lang_window. CloseFinish opens the
 * queued window once, then clears it.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUI_LastLevel : MonoBehaviour {

	public GUIManagerAction thisMenegeAction;
	public Text title_txt;
	
	public GUI_Manager.WindowType open_after_close = GUI_Manager.WindowType.None;


	Localize.LanguageType lang_window = Localize.LanguageType.EN;

	public static GUI_LastLevel instance;
	public static GUI_LastLevel GetInstance(){
		return instance;
	}
	
	void Awake (){
		instance = this;
	}
	
	public void Init(){
		if(lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			LocalizeWindow();
		}
		Invoke("Close", 4f);
	}
	
	#region LOCALIZE
	void LocalizeWindow(){
		title_txt.text = Localize.GetInstance().GetLocalizeData("last_level").GetLangText();
	}
	#endregion
	
	public void Close(){
		CancelInvoke();
		thisMenegeAction.CloseClick();
	}
	
	
	public void CloseFinish(){
		if(open_after_close != GUI_Manager.WindowType.None)
		{
			GUI_Manager.GetInstance().OpenWindow(open_after_close);
			open_after_close = GUI_Manager.WindowType.None;
		}
	}
}
