/*
 * Handles one zombie: a repeating eye blink, a short change animation, and mouse clicks that spend
 * one of the user's clicks to change the zombie. Clicks are ignored for 0.5 s after each press.
 * Its public methods hand explosion and removal to GeneratorLevel.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class ActionOnZombie : MonoBehaviour
{
	private ElementInfo mc_elementInfo;
	private GeneratorLevel mc_GeneratorLevel;
	private float buttonTimerReturn;
	private bool isBottonDown;

	void Awake()
	{
		mc_elementInfo = GetComponent<ElementInfo>();
		// Looked up by the "GameCore" tag, while the other calls use the static
		// GeneratorLevel.s_GeneratorLevel.
		mc_GeneratorLevel = GameObject.FindGameObjectWithTag("GameCore").GetComponent<GeneratorLevel>();

		StartCoroutine(AnimationAI());

	}

	public void EndExplosionAnimation()
	{
		GeneratorLevel.s_GeneratorLevel.ExplosionZombie(mc_elementInfo);
	}

	public void AutoDestroy()
	{
		GameCore.s_GameCore.isZombieExplAnimation = false;
		// Clears the explosion-animation flag before the object goes back through
		// DestroyInstanceObject.
		GeneratorLevel.s_GeneratorLevel.DestroyInstanceObject(mc_elementInfo);
	}

	void Update()
	{
		if (isBottonDown)
		{
			buttonTimerReturn += Time.deltaTime;

			// Lets a new click through 0.5 s after a press.
			if (buttonTimerReturn >= 0.5f)
			{
				buttonTimerReturn = 0f;
				isBottonDown = false;
			}
		}
	}

	void OnMouseDown()
	{

		if (!isBottonDown)
		{
			// The debounce starts even if the click below is not used.
			isBottonDown = true;

			if (mc_elementInfo.nodeClass != null)
			{
				// A click needs clicks left and no zombie-click lock; MoveEffect clears the lock
				// after a boss finishes its entrance.
				if (GeneratorLevel.s_GeneratorLevel.stat_click_user > 0 && !GameCore.s_GameCore.isClickZombieLock)
				{
					GeneratorLevel.s_GeneratorLevel.UseUserClickOnLevel();
					mc_GeneratorLevel.ChangeZombie(mc_elementInfo, false);
				}
			}
		}

	}

	public void ShowAnimation()
	{
		StartCoroutine(AnimationShow());
	}

	/// <summary>
	/// Same blink cycle as the boss: 0.51 for 0.1 s, then 0.5 for 3 to 6 s. It stops for good if
	/// EyesName_anim is empty.
	/// </summary>
	IEnumerator AnimationAI()
	{
		float waitTime = 1f;
		bool isEyes = true;

		while (true)
		{

			if (mc_elementInfo.EyesName_anim == string.Empty)
			{
				break;
			}

			if (isEyes)
			{
				isEyes = false;
				mc_elementInfo.anim.SetFloat("isEyesBlend", 0.51f);
				waitTime = 0.1f;
			}
			else if (waitTime == 0.1f)
			{
				isEyes = true;
				mc_elementInfo.anim.SetFloat("isEyesBlend", 0.5f);
				waitTime = UnityEngine.Random.Range(3f, 6f);
			}


			yield return new WaitForSeconds(waitTime);
		}
	}

	/// <summary>
	/// Sets the ChangeName_anim bool for 0.2 s, then clears it and ends; nothing happens if the
	/// name is empty.
	/// </summary>
	IEnumerator AnimationShow()
	{
		float waitTime = 0.2f;
		bool isShow = true;

		while (true)
		{

			if (mc_elementInfo.ChangeName_anim == string.Empty)
			{
				break;
			}


			if (isShow)
			{
				isShow = false;
				mc_elementInfo.anim.SetBool(mc_elementInfo.ChangeName_anim, true);
				waitTime = 0.2f;
			}
			else if (waitTime == 0.2f)
			{
				mc_elementInfo.anim.SetBool(mc_elementInfo.ChangeName_anim, false);
				break;
			}

			yield return new WaitForSeconds(waitTime);
		}
	}
}
