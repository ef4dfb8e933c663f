/*
 * Keeps a registry of windows. listWondowsInits holds every window action by WindowType, and
 * listWondowsOpen tracks those currently open through the signals windows send on open and close.
 * The half-screen fader and GameCore.isClickZombieLock turn on with any open window and turn off
 * only when the last one closes. next_open queues one window to open after the next close.
 */
using UnityEngine;
using System.Collections.Generic;
public class GUI_Manager : MonoBehaviour {

	public List<GUIManagerAction> listWondowsInits = new List<GUIManagerAction>();
	[HideInInspector]
	public List<GUIManagerAction> listWondowsOpen = new List<GUIManagerAction>();


	public Animator fader_anim;

	public GameObject loadingImage;

	[HideInInspector]
	public WindowType next_open = WindowType.None;
	[HideInInspector]
	public bool isLock = false;

	public enum WindowType{
		None, GameOver, Victory, Pause, Shop, ShopEnergy, Settings, Reward, RecordScore, LastLevel
	}

	public static GUI_Manager instance;
	public static GUI_Manager GetInstance(){
		return instance;
	}
	
	void Awake (){
		instance = this;
	}

	public bool IsWindowOpen(WindowType _type){

		foreach(GUIManagerAction _item in listWondowsOpen)
		{
			if(_item.type_window == _type)
			{
				return true;
			}
		}
		return false;

	}

	public void OpenWindow(WindowType _type){
		GUIManagerAction _window_action = GetWindowAtType(_type);
		// Does nothing for an unregistered type or one already open, so repeated requests do not
		// reopen a window.
		if(_window_action == null || IsWindowOpen(_type)){return;}
		_window_action.Open();
	}

	public void CloseWindow(WindowType _type){
		GUIManagerAction _window_action = GetWindowAtType(_type);
		if(_window_action == null){return;}
		_window_action.CloseClick();
	}

	public void OpenWindowSignal(GUIManagerAction _manageAction){
		if(!listWondowsOpen.Contains(_manageAction))
		{
			listWondowsOpen.Add(_manageAction);
		}
		FaderHalfShow();
	}

	public void CloseWindowSignal(GUIManagerAction _manageAction){
		if(listWondowsOpen.Contains(_manageAction))
		{
			listWondowsOpen.Remove(_manageAction);
		}
		// The fader and click lock stay on until every open window has closed.
		if(listWondowsOpen.Count == 0)
		{
			FaderHalfHide();
		}

		// A window queued in next_open opens after this close is handled, and the queue is then
		// reset to None.
		if(next_open != WindowType.None)
		{
			OpenWindow(next_open);
			next_open = WindowType.None;
		}
	}

	public void FaderHalfHide(){
		fader_anim.SetTrigger("deactive");
		GameCore.s_GameCore.isClickZombieLock = false;
	}

	public void FaderHalfShow(){
		fader_anim.SetTrigger("active");
		GameCore.s_GameCore.isClickZombieLock = true;
	}


	#region LOADING
	public void LoadingHide(){
		loadingImage.SetActive(false);
	}
	
	public void LoadingShow(){
		loadingImage.SetActive(true);
	}
	#endregion

	/// <summary>
	/// Returns the first registered action of that type, or null when none is registered.
	/// </summary>
	public GUIManagerAction GetWindowAtType(WindowType _type){

		foreach(GUIManagerAction _item in listWondowsInits)
		{
			if(_item.type_window == _type)
			{
				return _item;
			}
		}
		return null;
	}
}
