/*
 * Sets Time.timeScale to 0 when focus is lost and back to 1 when it returns, logs out through the
 * SA_Singleton instance, and starts an Android share intent with fixed text.
 */
using UnityEngine;

public class FacebookController : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	private void OnFocusChanged(bool focus){
		if(!focus){
			Time.timeScale = 0;
		}else{
			Time.timeScale = 1;
		}
	}

	public void LogOut(){
		SA_Singleton<SPFacebook>.instance.Logout();
	}
	
	public void OnInit(){
		AndroidSocialGate.StartShareIntent("Hello Share Intent", "Погнали играть в игру https://play.google.com/store/apps/details?id=com.example.puzzles", string.Empty);
	}
}
