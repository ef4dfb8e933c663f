/*
 * Fades a full-screen sprite from opaque to clear and back. The static fields hold the fade
 * request and state for every fader. Start makes the sprite opaque and requests a fade-in, and
 * Update lowers the alpha until it reaches 0. To fade out, other code sets currentMoveFade to
 * fadeOut, and it may set objectMethod and nameMethod first. Once the alpha reaches 1, that method
 * is called once by SendMessage and the callback fields are cleared.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour
{
	public enum FadeStatus
	{
		fadeStatusIn = 0,
		fadeStatusOut = 1,
	}
	public enum FadeType
	{
		fadeIn = 0,
		fadeOut = 1,
	}

	public SpriteRenderer curSpRenderer;
	/// <summary>
	/// Alpha change per second. Example: 2 completes a fade in half a second.
	/// </summary>
	public float speedFade;

	public static FadeType currentMoveFade = FadeType.fadeOut;
	public static FadeStatus faderStatus = FadeStatus.fadeStatusOut;

	public static GameObject objectMethod;
	public static string nameMethod;

	Color defoultColor;

	public void Start()
	{
		defoultColor = curSpRenderer.color;
		defoultColor.a = 1;
		curSpRenderer.color = defoultColor;
		currentMoveFade = FadeType.fadeIn;
	}

	private void Update()
	{
		if (currentMoveFade == FadeType.fadeIn && faderStatus == FadeStatus.fadeStatusOut)
		{
			defoultColor.a -= Time.deltaTime * speedFade;
			curSpRenderer.color = defoultColor;
			if (defoultColor.a <= 0)
			{
				faderStatus = FadeStatus.fadeStatusIn;
			}
		}
		else if (currentMoveFade == FadeType.fadeOut && faderStatus == FadeStatus.fadeStatusIn)
		{
			defoultColor.a += Time.deltaTime * speedFade;
			curSpRenderer.color = defoultColor;
			if (defoultColor.a >= 1)
			{
				faderStatus = FadeStatus.fadeStatusOut;
				// nameMethod starts as null, not string.Empty, so a null name with a set
				// objectMethod still reaches SendMessage.
				if (objectMethod != null && nameMethod != string.Empty)
				{
					objectMethod.SendMessage(nameMethod);
					objectMethod = null;
					nameMethod = string.Empty;
				}
			}

		}
	}


}
