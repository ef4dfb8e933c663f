/*
 * Shows the saved best score and closes itself after four seconds, with Close cancelling the
 * pending Invoke. CloseFinish opens the queued open_after_close window once, then resets it to
 * None.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUI_RecordScore : MonoBehaviour {

	public GUIManagerAction thisMenegeAction;
	public Text title_txt;
	public Text reward_count_txt;
	public Image reward_img;
	
	public GUI_Manager.WindowType open_after_close = GUI_Manager.WindowType.None;


	Localize.LanguageType lang_window = Localize.LanguageType.EN;

	public static GUI_RecordScore instance;
	public static GUI_RecordScore GetInstance(){
		return instance;
	}
	
	void Awake (){
		instance = this;
	}
	
	public void Init(){
		// Shows the stored best score, which the game-over and pause windows update whenever a run
		// beats it.
		reward_count_txt.text = string.Empty+ SaveGameManager.s_SaveGameManager.LoadScore();
		if(lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			LocalizeWindow();
		}
		Invoke("Close", 4f);
	}
	
	#region LOCALIZE
	void LocalizeWindow(){
		title_txt.text = Localize.GetInstance().GetLocalizeData("record_score_title").GetLangText();

		reward_img.sprite = Localize.GetInstance().GetLocalizeData("record_score_name").GetLangSprite();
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
