/*
 * Opens and closes a window: it reports each step to GUI_Manager and calls Init, OpenFinish and
 * CloseFinish on this object's scripts through SendMessage.
 */
using UnityEngine;

public class GUIManagerAction : MonoBehaviour {

    public GUI_Manager.WindowType         type_window;
    public Animator anim;
	
	public void Open(){
        gameObject.SetActive(true);
        GUI_Manager.GetInstance().OpenWindowSignal(this);
        if(anim!=null)anim.SetTrigger("open");
        // SendMessage requires a receiver by default, so some script on this object must define
        // Init.
        SendMessage("Init");
     }
	
     public void CloseClick(){
        // Without an Animator, closing finishes at once; with one, only the close trigger is set
        // here.
        if(anim!=null) anim.SetTrigger("close");
        else CloseAnimationFinish();
	}
    
    public void ShowAnimationFinish()
    {
        // Only Reward windows get the OpenFinish message.
        if (type_window == GUI_Manager.WindowType.Reward)
        {
            SendMessage("OpenFinish");
        }
    }
     
    public void CloseAnimationFinish(){
        GUI_Manager.GetInstance().CloseWindowSignal(this);
        SendMessage("CloseFinish");
        gameObject.SetActive(false);
    }
}
