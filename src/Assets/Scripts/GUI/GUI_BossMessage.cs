/*
 * Shows a boss speech bubble above or below a world position. Each message holds two language
 * versions split by "^": the second is used for English, the first otherwise. Each version may
 * list alternatives split by "+", and one is picked at random. After 1.5 s ShowMessageInvoke makes
 * the bubble fully opaque, triggers the show animation and schedules the hide trigger 3 s later.
 * If a pause, game-over or victory window is open, the bubble is made transparent instead.
 * getMessage finds the message set for a boss skin.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class Messages{
    public Level.SkinsBoss  skin_boss;
    public List<string>     state_msg = new List<string>();
}

public class GUI_BossMessage : MonoBehaviour {
    public Animator anim;
    public Text top_text;
    public Text bottom_text;
    public GameObject top_obj;
    public GameObject bottom_obj;
    
    public List<Messages> listMessages = new List<Messages>();

    // Use this for initialization
    void Start () {
        
    }

    public void InitTop(string _message,Vector3 _pos)
    {
        // Both anchors are set to the position's viewport point, which pins the bubble there; for
        // example, the screen centre is (0.5, 0.5).
        Vector2 pos_2d = new Vector2(_pos.x,_pos.y);
        Vector2 endPos = Camera.main.WorldToViewportPoint(pos_2d);
        
        GetComponent<RectTransform>().anchorMin = endPos;
        GetComponent<RectTransform>().anchorMax = endPos;

        string[] delimeterChars = {"^"};
        // English needs a second "^" part: "a^b" gives ["a","b"] and English picks "b". A message
        // with no "^" leaves only one part, and indexing [1] goes past it.
        string[] words = _message.Split (delimeterChars,System.StringSplitOptions.RemoveEmptyEntries);
            
        if (Localize.GetInstance().currentLanguage == Localize.LanguageType.EN)
         {
             _message = words[1];
         }
         else
         {
             _message = words[0];
         }

        string[] delimeterChar = {"+"};
        string[] variants = _message.Split (delimeterChar,System.StringSplitOptions.RemoveEmptyEntries);

        // Random.Range with int arguments excludes the maximum, so "x+y+z" picks index 0, 1 or 2.
        top_text.text = variants[Random.Range(0,variants.Length)];
        
        top_obj.SetActive(true);
        bottom_obj.SetActive(false);
        Invoke("ShowMessageInvoke",1.5f);
    }

    public void InitBottom(string _message,Vector3 _pos)
    {
        // The bottom bubble sits 4.2 world units below the given position.
        Vector2 pos_2d = new Vector2(_pos.x,_pos.y - 4.2f);
        Vector2 endPos = Camera.main.WorldToViewportPoint(pos_2d);
        
        GetComponent<RectTransform>().anchorMin = endPos;
        GetComponent<RectTransform>().anchorMax = endPos;

        string[] delimeterChars = {"^"};
        string[] words = _message.Split (delimeterChars,System.StringSplitOptions.RemoveEmptyEntries);
            
        if (Localize.GetInstance().currentLanguage == Localize.LanguageType.EN)
         {
             _message = words[1];
         }
         else
         {
             _message = words[0];
         }

        string[] delimeterChar = {"+"};
        string[] variants = _message.Split (delimeterChar,System.StringSplitOptions.RemoveEmptyEntries);

        bottom_text.text = variants[Random.Range(0,variants.Length)];
        
        bottom_obj.SetActive(true);
        top_obj.SetActive(false);
        Invoke("ShowMessageInvoke",1.5f);
    }
    
    private void ShowMessageInvoke()
    {
        // Alpha is reset to full first, so a bubble hidden by HideMessageCross becomes visible
        // again unless a blocking window is open.
        top_obj.GetComponent<Image>().CrossFadeAlpha(1.0f,0.0f,true);
        bottom_obj.GetComponent<Image>().CrossFadeAlpha(1.0f,0.0f,true);

        top_text.CrossFadeAlpha(1.0f,0.0f,true);
        bottom_text.CrossFadeAlpha(1.0f,0.0f,true);
        // Drops any pending ShowMessageInvoke or HideMessageInvoke from earlier calls before the
        // new hide is scheduled.
        CancelInvoke();
        
        if(GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.Pause) || 
           GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.GameOver) ||
           GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.Victory)
            ) HideMessageCross();
        
        anim.SetTrigger("show");
        Invoke("HideMessageInvoke",3.0f);
    }
    
    public void HideMessageInvoke()
    {
        anim.SetTrigger("hide");
    }
    
    public void HideMessageCross()
    {
        // A zero-duration CrossFadeAlpha sets alpha at once; the objects stay active but become
        // invisible.
        top_obj.GetComponent<Image>().CrossFadeAlpha(0.0f,0.0f,true);
        bottom_obj.GetComponent<Image>().CrossFadeAlpha(0.0f,0.0f,true);
        
        top_text.CrossFadeAlpha(0.0f,0.0f,true);
        bottom_text.CrossFadeAlpha(0.0f,0.0f,true);
    }
    
    public Messages getMessage(Level.SkinsBoss _skin_boss)
    {
        // Returns the first match in list order, or null if no entry has that skin.
        foreach (Messages m in listMessages) {
            if(m.skin_boss == _skin_boss)
            {
               return m;
            }
        }
        return null;
    }
}
