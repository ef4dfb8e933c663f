/*
 * Shows a reward popup over the level and dismisses it on a four-second timer. Init shows the
 * money bar, raises the level background's sorting order and hides the top panel, then schedules
 * Close. Close cancels that timer and hands closing to the GUIManagerAction. CloseFinish then
 * opens any window queued in open_after_close.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Reward : MonoBehaviour {

	public GUIManagerAction thisMenegeAction;

	public Text title_txt;

	public Text reward_count_txt;

	public GUI_Manager.WindowType open_after_close = GUI_Manager.WindowType.None;

	/// <summary>
	/// Language the texts were last filled for; Init relocalizes only when the current language
	/// differs from it.
	/// </summary>
	private Localize.LanguageType lang_window = Localize.LanguageType.NONE;


	public static GUI_Reward instance;
	public static GUI_Reward GetInstance()
	{
		return GUI_Reward.instance;
	}

	void Awake()
	{
		GUI_Reward.instance = this;
	}

	// Use this for initialization
	public void Init () 
	{
		GUIManager.s_GUIManager.mc_MoneyBar.anim.SetTrigger("show");

		GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = 4;
		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.PanelHide();

		// Local
		if (lang_window != Localize.GetInstance().currentLanguage)
		{
			lang_window = Localize.GetInstance().currentLanguage;
			
			this.LocalizeWindow();
		}

		Invoke("Close", 4);
	}

	void LocalizeWindow()
	{
		title_txt.text = Localize.GetInstance().GetLocalizeData("reward_title").GetLangText();
	}

	public void Close()
	{
		CancelInvoke();
		thisMenegeAction.CloseClick();
	}

	public void OpenFinish()
	{
		GUIManager.s_GUIManager.mc_MoneyBar.Init(true);
	}

	public void CloseFinish()
	{
		if (open_after_close != GUI_Manager.WindowType.None)
		{
			GUI_Manager.GetInstance().OpenWindow(open_after_close);
			open_after_close = GUI_Manager.WindowType.None;
		}
	}
}
