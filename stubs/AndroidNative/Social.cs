// Stand-in for the Android Native plugin's share intent, native messages and Facebook (AndroidSocialGate,
// AndroidMessage, SA_Singleton<T>, SPFacebook): nothing to show them on here, so each logs what it would show.
using UnityEngine;

public static class AndroidSocialGate
{
	public static bool StartShareIntent(string caption, string message, string subject)
	{
		Debug.Log("Share: " + caption + " | " + message);
		return true;
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("Message: " + title + " " + message);
		return new AndroidMessage();
	}
}

public class SA_Singleton<T> where T : new()
{
	static T instanceObject;
	public static T instance => instanceObject == null ? (instanceObject = new T()) : instanceObject;
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	public void Logout() => Debug.Log("Facebook: logged out");
}
