/*
 * Shows the touch counter in a top panel as one or two digit sprites next to a localized label,
 * with a pause button that opens the Pause window; PanelShow refills the counter from
 * GeneratorLevel's stat_click_user.
 */
using UnityEngine;

public class Level_Top_Panel_GUI : MonoBehaviour
{
	public SpriteRenderer touch_num_1;
	public SpriteRenderer touch_num_2;
	
	public SpriteRenderer touches_spr;
	public GameObject pause_btn;
	

	private Localize.LanguageType lang_window;
	
	public void LocalizeWindow()
	{
		// The label and pause button are activated on every call, before the language check, so
		// they reappear even when the sprite swap is skipped.
		touches_spr.gameObject.SetActive(true);
		pause_btn.SetActive(true);
		
		if (lang_window == Localize.GetInstance().currentLanguage)
			return;
		
		lang_window = Localize.GetInstance().currentLanguage;
		
		touches_spr.sprite = Localize.GetInstance().GetLocalizeData("toppanel_touches").GetLangSprite();
	}
	
	public void Exit_Btn_Click()
	{
		GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Pause);
	}
	
	public void PanelHide()
	{
		touches_spr.gameObject.SetActive(false);
		touch_num_1.gameObject.SetActive(false);
		touch_num_2.gameObject.SetActive(false);
		
		pause_btn.SetActive(false);
	}
	
	public void PanelShow()
	{
		touches_spr.gameObject.SetActive(true);
		pause_btn.SetActive(true);
		
		SetTouch( GeneratorLevel.s_GeneratorLevel.stat_click_user);
	}
	
	public void SetTouch(int _num)
	{
		// Only two digit renderers exist, so counts above 99 are shown as 99.
		if (_num > 99)
			_num = 99;
		
		string str_num = _num.ToString();
		if (str_num.Length == 1)
		{
			touch_num_1.gameObject.SetActive(true);
			touch_num_2.gameObject.SetActive(false);
			
			touch_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num, GUIManager.NumberSpriteType.SILVER_BIG);
			// Positions are world coordinates: a single digit sits at x 1.17, and a pair at 0.99
			// and 1.35 is centred on that same point.
			touch_num_1.transform.position = new Vector3(1.17f, 5.52f, 0);
		}
		else if (str_num.Length == 2)
		{
			string num_1 = str_num.Substring(0, 1);
			string num_2 = str_num.Substring(1, 1);
			
			touch_num_1.gameObject.SetActive(true);
			touch_num_2.gameObject.SetActive(true);
			
			touch_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.SILVER_BIG);
			touch_num_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.SILVER_BIG);	
			
			touch_num_1.transform.position = new Vector3(0.99f, 5.52f, 0);
			touch_num_2.transform.position = new Vector3(1.35f, 5.52f, 0);
		}	
	}
}
