/*
 * Drives a boss enemy's look and timed behaviours on top of its ElementInfo. HitToBoss spends one
 * point of countForExplosion per hit while it is above 10, redraws the two-digit counter, flashes
 * the skin and, for the "axe" boss, throws an axe at a random element. StartActionBoss starts a
 * coroutine that switches the boss between two states on the two given timers, swapping
 * nodeProperties and the skin's alpha. All of these loops read the shared isWorksActionsBoss flag,
 * which StopIterators clears. MoveEffect, PortMove and DoubleVision share the first_train and
 * second_train renderers, so only one of them should drive the trails at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionOnBoss : MonoBehaviour
{
	[HideInInspector] private ElementInfo mc_elementInfo;

	/// <summary>
	/// Grid cell PortIterator swaps the boss with; the boss and this cell then trade places on
	/// every cycle.
	/// </summary>
	[HideInInspector] public Vector2 posIsPort;
	/// <summary>
	/// Loop condition for every action coroutine; once false, each loop exits after its current
	/// wait.
	/// </summary>
	[HideInInspector] public bool isWorksActionsBoss;

	public Sprite tumb_skin;
	public GameObject blood_object;
	public GameObject hit_effect_object;
	public SpriteRenderer renderer_boss_skin;
	public SpriteRenderer renderer_blood;
	public SpriteRenderer blood_num_1;
	public SpriteRenderer blood_num_2;
	public SpriteRenderer first_train;
	public SpriteRenderer second_train;
	public GameObject pre_dead_effect;
	public GameObject dead_effect_explosion;
	public GameObject skill_effect;
	public GameObject skill_object;
	public GameObject port_effect;
	public GameObject change_state_effect_object;
	public SoundsController.Track boss_sound_type;
	/// <summary>
	/// Skin colour captured in Awake; OnEnable, StopIterators, ColorImpuls and some action loops
	/// restore it.
	/// </summary>
	private Color defoultColor;

	/// <summary>
	/// One entry per action name; repeated names are not added again, though their coroutine still
	/// starts again.
	/// </summary>
	private List<ActionParams> actParams = new List<ActionParams>();
	private SpriteRenderer renderer_boss;
	private Transform tr;
	/// <summary>
	/// Position history for the trails in MoveEffect: bufferPos feeds firstPos, which feeds
	/// secondPos.
	/// </summary>
	private Vector3 bufferPos = Vector3.zero;
	private Vector3 firstPos = Vector3.zero;
	private Vector3 secondPos = Vector3.zero;
	private Color first_color = Color.white;
	private Color second_color = Color.white;
	private Color buffer_color = Color.white;
	/// <summary>
	/// Off-screen point picked when hiding; showing starts from this same point, so it keeps its
	/// last value (zero before any hide).
	/// </summary>
	private float xM;
	private float yM;
	/// <summary>
	/// Realtime of the last axe throw, used to allow at most one throw every 2 seconds.
	/// </summary>
	private float axeTimeRespawn;
	/// <summary>
	/// Each state flag starts true, so the first switch after the first wait takes the else branch
	/// of its loop.
	/// </summary>
	private bool isStateHideFlag = true;
	private bool isStateBatFlag = true;
	private bool isStateRipFlag = true;
	private bool isStateReflexFlag = true;
	private bool isStatePortFlag = true;




	void Awake()
	{
		mc_elementInfo = GetComponent<ElementInfo>();

		if (mc_elementInfo != null && mc_elementInfo.anim != null)
		{
			// The blink loop only starts if the animator's blend value is exactly 0.5 on Awake.
			if (mc_elementInfo.anim.GetFloat("isEyesBlend") == 0.5f)
			{
				StartCoroutine(AnimationAI());
			}
		}

		defoultColor = renderer_boss_skin.color;
		// renderer_boss points to the same renderer as renderer_boss_skin, so writes through
		// either name change the same sprite.
		renderer_boss = renderer_boss_skin;
		tr = transform;
	}

	void OnEnable()
	{
		// Resets the tint but keeps the current alpha, so a boss that is re-enabled while hidden
		// stays hidden.
		renderer_boss.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, renderer_boss.color.a);
	}

	public void InitBoss()
	{
		// Show speak message about state boss
		Speak(GeneratorLevel.s_GeneratorLevel.current_sub_id);
	}

	public void StopIterators()
	{
		// Colour is reset right away, while the loops only stop at their next wake-up.
		isWorksActionsBoss = false;
		renderer_boss_skin.color = defoultColor;
	}

	/// <summary>
	/// Blink cycle: eyes at 0.51 for 0.1 s, then back to 0.5 for a random 3 to 6 s, repeated until
	/// the object is disabled.
	/// </summary>
	IEnumerator AnimationAI()
	{
		float waitTime = 1f;
		bool isEyes = true;

		while (true)
		{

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
				waitTime = Random.Range(3f, 6f);
			}


			yield return new WaitForSeconds(waitTime);
		}
	}

	public void HitToBoss()
	{

		// Hits only count while countForExplosion is above 10, so hits can never bring it below
		// 10.
		if (mc_elementInfo.nodeClass.countForExplosion - 10 > 0)
		{
			// With int arguments Random.Range leaves out its upper bound, so the track is picked
			// from Boss_hit_1 up to the one just before Boss_hit_5.
			SoundsController.GetInstance().PlaySingle((SoundsController.Track)Random.Range((int)SoundsController.Track.Boss_hit_1, (int)SoundsController.Track.Boss_hit_5)); // hit sound

			mc_elementInfo.nodeClass.countForExplosion--;

			mc_elementInfo.parent_anim.SetTrigger("VibroEmit");

			// The counter shows the value minus 40; for example 55 drops to 54 and shows 14, and
			// any value under 40 is ignored by SetBloodNumbers.
			SetBloodNumbers(mc_elementInfo.nodeClass.countForExplosion - 40);
			((GameObject)Instantiate(hit_effect_object, transform.position, Quaternion.identity)).SetActive(true);
			Instantiate(GeneratorLevel.s_GeneratorLevel.boss_hp_minus, blood_object.transform.position, Quaternion.identity);

			StartCoroutine(ColorImpuls());

			if (mc_elementInfo.nodeObject == ElementInfo.TypeObject.BOSS && mc_elementInfo.nameBoss == "axe")
			{
				ShakeCamera.GetInstance().EmitShakeImpuls();
				// AxeIterator drops the throw if the last one was less than 2 s ago.
				StartCoroutine(AxeIterator());
			}


		}
	}

	/// <summary>
	/// Flashes orange, then default, then orange, and ends on default: four steps with 0.06 s waits
	/// between them. A skin that is already fully transparent gets the default tint at alpha 0 and
	/// no flash.
	/// </summary>
	IEnumerator ColorImpuls()
	{
		bool isShow = false;

		SpriteRenderer current_sprite_renderer = renderer_boss_skin;
		int count_iterate = 0;

		while (true)
		{

			if (current_sprite_renderer.color.a <= 0f)
			{
				current_sprite_renderer.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, 0f);
				break;
			}

			if (!isShow)
			{
				current_sprite_renderer.color = new Color(1f, 0.5f, 0f, 0.8f);
				isShow = true;
			}
			else
			{
				current_sprite_renderer.color = defoultColor;
				isShow = false;
			}

			count_iterate++;

			if (count_iterate == 4)
			{
				current_sprite_renderer.color = defoultColor;
				break;
			}

			yield return new WaitForSeconds(0.06f);
		}
	}

	/// <summary>
	/// Hides the boss (slides and fades it out, then destroys it) or shows it (moves it in from the
	/// stored off-screen point and fades it in), with two lagging ghost sprites as trails.
	/// </summary>
	IEnumerator MoveEffect(bool _isHideBoss)
	{

		// DoubleVision also moves the trails, so it must be stopped before this loop takes them
		// over.
		StopCoroutine("DoubleVision");

		SpriteRenderer spriteRender = renderer_boss_skin;

		first_train.gameObject.SetActive(true);
		second_train.gameObject.SetActive(true);

		SoundsController.GetInstance().PlaySingle(SoundsController.Track.BossMove);

		Vector3 targetHideMove = Vector3.zero;

		float alpha_params = 1f;

		if (_isHideBoss)
		{
			// The hide target is the point (±1, ±3) in the opposite vertical half and on the
			// opposite side of x = 0; for example a boss at (2, -1) goes to (-1, 3).
			if (transform.position.y < 0)
			{
				yM = 3f;

				if (transform.position.x > 0)
				{
					xM = -1f;
				}
				else
				{
					xM = 1f;
				}
			}
			else
			{
				yM = -3f;

				if (transform.position.x > 0)
				{
					xM = -1f;
				}
				else
				{
					xM = 1f;
				}
			}

			targetHideMove = new Vector3(xM, yM, 0);
			alpha_params = 0f;
		}
		else
		{
			targetHideMove = transform.position;

			// Showing jumps to the point stored by the last hide and slides back to where the boss
			// started.
			transform.position = new Vector3(xM, yM, 0);

			spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, 0.06f);

			first_color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, 0f);
			second_color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, 0f);
			buffer_color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, 0f);
		}

		int counr_frame = 0;

		firstPos = transform.position;
		secondPos = transform.position;
		bufferPos = transform.position;

		while (true)
		{

			counr_frame++;

			// The history shifts once every third frame, so the first trail lags about 3 frames
			// behind the boss and the second about 6.
			if (counr_frame > 2)
			{
				counr_frame = 0;

				secondPos = firstPos;
				firstPos = bufferPos;
				bufferPos = transform.position;

				second_color = first_color;
				first_color = buffer_color;
				buffer_color = spriteRender.color;

			}

			// Lerp by deltaTime*3 covers a fixed share of the remaining gap each frame, so the
			// motion slows as it gets close and needs the 0.02 snap below.
			transform.position = Vector3.Lerp(transform.position, targetHideMove, Time.deltaTime * 3f);

			first_train.transform.position = firstPos;
			first_train.sprite = spriteRender.sprite;

			second_train.transform.position = secondPos;
			second_train.sprite = spriteRender.sprite;

			first_train.color = first_color;
			second_train.color = second_color;

			spriteRender.color = Color.Lerp(spriteRender.color, new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, alpha_params), Time.deltaTime * 4f);

			if (_isHideBoss)
			{
				// Alpha approaches 0 only step by step, so the 0.01 threshold ends the hide.
				if (spriteRender.color.a <= 0.01f)
				{
					// Fade hide boss
					GUIManager.s_GUIManager.MoveUpEffect();

					first_train.gameObject.SetActive(false);
					second_train.gameObject.SetActive(false);


					GeneratorLevel.s_GeneratorLevel.DestroyInstanceObject(GetComponent<ElementInfo>());
					break;
				}
			}
			else if (!_isHideBoss && Vector3.Distance(transform.position, targetHideMove) < 0.02f)
			{
				transform.position = targetHideMove;

				spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, 1f);

				first_train.gameObject.SetActive(false);
				second_train.gameObject.SetActive(false);

				// Once the show is done, level monitoring restarts, zombie clicks are unlocked and
				// the screen fade is set to fade in.
				GameCore.s_GameCore.StartLevelMonitor();
				GameCore.s_GameCore.isClickZombieLock = false;
				ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeIn;

				// Called by name through Invoke, so the method name must stay NormalizeLayerBoss.
				Invoke("NormalizeLayerBoss", 0.6f);

				break;
			}

			yield return null;
		}
	}

	void NormalizeLayerBoss()
	{
		SpriteRenderer spRen = renderer_boss_skin;
		spRen.sortingOrder = 1;
		spRen.sortingLayerName = "Zombie";
	}

	/// <summary>
	/// Registers the action, sets the work flag, then starts the coroutine that matches the name.
	/// Unknown names only register the action and set the flag.
	/// </summary>
	public void StartActionBoss(string nameAction, float _oneTimeState, float _twoTimeState)
	{

		print(nameAction);

		// Add params for change action BOSS
		ActionParams existAction = actParams.Find(x => x.nameAction == nameAction);
		if (existAction == null)
		{
			actParams.Add(new ActionParams(nameAction, _oneTimeState, _twoTimeState));
		}


		isWorksActionsBoss = true;

		if (nameAction == "ghost")
		{
			StartCoroutine(HideIterator(_oneTimeState, _twoTimeState));
		}
		else if (nameAction == "bat")
		{
			StartCoroutine(BatIterator(_oneTimeState, _twoTimeState));
		}
		else if (nameAction == "rip")
		{
			StartCoroutine(RipIterator(_oneTimeState, _twoTimeState));
		}
		else if (nameAction == "axe")
		{
			// already init
		}
		else if (nameAction == "port")
		{
			StartCoroutine(PortIterator(_oneTimeState, _twoTimeState));
		}
		else if (nameAction == "reflex")
		{
			StartCoroutine(ReflexIterator(_oneTimeState, _twoTimeState));
		}
	}

	/// <summary>
	/// Cycle: the boss fades to low alpha and is SKIP for _oneTimeState, then fades back and is
	/// EXPLOSION for _twoTimeState.
	/// </summary>
	IEnumerator HideIterator(float _oneTimeState, float _twoTimeState)
	{
		float waitForIteration = _twoTimeState;

		while (isWorksActionsBoss)
		{
			yield return new WaitForSeconds(waitForIteration);
			if (!isWorksActionsBoss)
			{
				break;
			}

			if (!isStateHideFlag)
			{
				isStateHideFlag = true;

				waitForIteration = _twoTimeState;

				// AlphaSmooth fades up for arguments below 1, so 0.2 here brings the boss back to
				// full alpha.
				StartCoroutine(AlphaSmooth(0.2f));

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.EXPLOSION;
			}
			else
			{
				isStateHideFlag = false;

				waitForIteration = _oneTimeState;

				// An argument of 1 makes AlphaSmooth fade down to its 0.2 floor.
				StartCoroutine(AlphaSmooth(1));

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.SKIP;
			}
		}

		renderer_boss_skin.color = defoultColor;
	}

	/// <summary>
	/// Cycle: the boss vanishes (alpha 0, blood bar hidden, skill_object shown) and is SKIP for
	/// _oneTimeState, then an effect spawns and 0.2 s later StartBatEffect brings it back as
	/// EXPLOSION for _twoTimeState.
	/// </summary>
	IEnumerator BatIterator(float _oneTimeState, float _twoTimeState)
	{
		SpriteRenderer spRenderer = renderer_boss_skin;
		float waitForIteration = _twoTimeState;

		while (isWorksActionsBoss)
		{
			yield return new WaitForSeconds(waitForIteration);
			if (!isWorksActionsBoss)
			{
				break;
			}

			if (!isStateBatFlag)
			{
				isStateBatFlag = true;

				waitForIteration = _twoTimeState;

				((GameObject)Instantiate(skill_effect, transform.position, Quaternion.identity)).SetActive(true);
				// Called by name through Invoke, so StartBatEffect must keep its name and stay on
				// this component.
				Invoke("StartBatEffect", 0.2f);

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.EXPLOSION;
			}
			else
			{
				isStateBatFlag = false;

				waitForIteration = _oneTimeState;

				skill_object.SetActive(true);

				((GameObject)Instantiate(skill_effect, transform.position, Quaternion.identity)).SetActive(true);

				spRenderer.color = new Color(spRenderer.color.r, spRenderer.color.g, spRenderer.color.b, 0);
				blood_object.SetActive(false);

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.SKIP;
			}
		}

		spRenderer.color = defoultColor;
		skill_object.SetActive(false);
	}

	public void StartBatEffect()
	{
		SpriteRenderer spRenderer = renderer_boss_skin;
		spRenderer.color = new Color(spRenderer.color.r, spRenderer.color.g, spRenderer.color.b, 1);
		skill_object.SetActive(false);
		blood_object.SetActive(true);
	}

	/// <summary>
	/// Steps alpha by 0.1 every 0.02 s from the skin's current alpha, either down to a floor of 0.2
	/// (argument 1) or up to 1 (argument below 1). The same colour goes to the skin, the blood bar
	/// and both digits.
	/// </summary>
	IEnumerator AlphaSmooth(float _alpha)
	{
		bool isShow = false;

		if (_alpha < 1f)
		{
			isShow = true;
		}

		Color defoultColor = renderer_boss_skin.color;
		float alpha_step = 0.1f;

		while (true)
		{
			if (!isShow)
			{

				// Mathf.Max returns exactly 0.2f at the floor, so the equality check below stops
				// the loop; from alpha 1 this takes 8 steps.
				defoultColor.a = Mathf.Max(defoultColor.a - alpha_step, 0.2f);

				// The renderers get the tracked alpha minus one more step, so the drawn alpha ends
				// at 0.1 while the tracked value stops at 0.2.
				renderer_boss.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a - alpha_step);
				renderer_blood.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a - alpha_step);
				blood_num_1.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a - alpha_step);
				blood_num_2.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a - alpha_step);

				if (defoultColor.a == 0.2f)
				{
					break;
				}

			}
			else
			{

				// Mathf.Min clamps to exactly 1f, which the equality check below relies on to
				// stop.
				defoultColor.a = Mathf.Min(defoultColor.a + alpha_step, 1f);

				renderer_boss.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a + alpha_step);
				renderer_blood.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a + alpha_step);
				blood_num_1.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a + alpha_step);
				blood_num_2.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, defoultColor.a + alpha_step);

				if (defoultColor.a == 1f)
				{
					break;
				}
			}

			yield return new WaitForSeconds(0.02f);
		}

	}



	/// <summary>
	/// Cycle: the boss is at full alpha and EXPLOSION for _oneTimeState, then at alpha 0.2 and
	/// ABSORB for _twoTimeState. The alpha is left as it was when the loop ends.
	/// </summary>
	IEnumerator RipIterator(float _oneTimeState, float _twoTimeState)
	{
		float waitForIteration = _twoTimeState;

		while (isWorksActionsBoss)
		{
			yield return new WaitForSeconds(waitForIteration);
			if (!isWorksActionsBoss)
			{
				break;
			}

			if (!isStateRipFlag)
			{
				isStateRipFlag = true;

				waitForIteration = _twoTimeState;

				renderer_boss.color = new Color(renderer_boss.color.r, renderer_boss.color.g, renderer_boss.color.b, 0.2f);

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.ABSORB;
			}
			else
			{
				isStateRipFlag = false;

				waitForIteration = _oneTimeState;

				renderer_boss.color = new Color(renderer_boss.color.r, renderer_boss.color.g, renderer_boss.color.b, 1f);

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.EXPLOSION;

			}
		}
	}

	/// <summary>
	/// Cycle: the boss shows its blood bar and is EXPLOSION for _oneTimeState, then turns on
	/// skill_effect, hides the bar and is REFLECT for _twoTimeState. skill_effect is hidden when
	/// the loop ends.
	/// </summary>
	IEnumerator ReflexIterator(float _oneTimeState, float _twoTimeState)
	{
		float waitForIteration = _twoTimeState;

		while (isWorksActionsBoss)
		{

			yield return new WaitForSeconds(waitForIteration);
			if (!isWorksActionsBoss)
			{
				break;
			}

			if (!isStateReflexFlag)
			{
				isStateReflexFlag = true;

				waitForIteration = _twoTimeState;

				skill_effect.SetActive(true);
				blood_object.SetActive(false);

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.REFLECT;
			}
			else
			{
				isStateReflexFlag = false;

				waitForIteration = _oneTimeState;

				skill_effect.SetActive(false);
				blood_object.SetActive(true);

				mc_elementInfo.nodeProperties = ElementInfo.TypeProperies.EXPLOSION;
			}

		}

		skill_effect.SetActive(false);
	}

	/// <summary>
	/// Every cycle swaps the node coordinates with portPos; the flag only picks the next wait. For
	/// example, a node at (2,3) with posIsPort (5,1) moves to (5,1), and the next cycle moves it
	/// back to (2,3).
	/// </summary>
	IEnumerator PortIterator(float _oneTimeState, float _twoTimeState)
	{

		Vector2 portPos = posIsPort;

		float waitForIteration = _twoTimeState;

		while (isWorksActionsBoss)
		{
			yield return new WaitForSeconds(waitForIteration);
			if (!isWorksActionsBoss)
			{
				break;
			}

			if (!isStatePortFlag)
			{
				isStatePortFlag = true;

				waitForIteration = _twoTimeState;


			}
			else
			{
				isStatePortFlag = false;

				waitForIteration = _oneTimeState;
			}

			Vector2 currPos = new Vector2(mc_elementInfo.nodeClass.xPos, mc_elementInfo.nodeClass.yPos);

			// Casting to int drops the fractional part of posIsPort.
			mc_elementInfo.nodeClass.xPos = (int)portPos.x;
			mc_elementInfo.nodeClass.yPos = (int)portPos.y;

			((GameObject)Instantiate(port_effect, transform.position, Quaternion.identity)).SetActive(true);
			((GameObject)Instantiate(port_effect, GeneratorLevel.s_GeneratorLevel.GetMoveToPos(mc_elementInfo, mc_elementInfo.nodeClass.xPos, mc_elementInfo.nodeClass.yPos), Quaternion.identity)).SetActive(true);

			// The old cell becomes the next jump target, so the boss moves back and forth between
			// the two cells.
			portPos = currPos;

			StartCoroutine(PortMove(mc_elementInfo));

		}

	}

	IEnumerator AxeIterator()
	{

		// Uses real time, so the 2 s limit still applies when Time.timeScale changes.
		if ((Time.realtimeSinceStartup - axeTimeRespawn) > 2f)
		{
			while (true)
			{
				ElementInfo selElement = FindRandomTarget();

				// Tries again on the next frame while the target is tagged "boss"; a null result
				// ends the throw and leaves axeTimeRespawn unchanged.
				if (selElement != null && selElement.tag != "boss")
				{
					int axe_type = 200;

					if (GeneratorLevel.s_GeneratorLevel.current_level.skinBoss == Level.SkinsBoss.GOLEM)
					{
						// GOLEM levels use pool type 201 instead of 200.
						axe_type = 201;
					}

					ElementInfo elInfo = GeneratorLevel.s_GeneratorLevel.GetInstanceObject(axe_type, null);

					elInfo.transform.position = transform.position;
					// The bullet flies to this node and destroys what is on it when it arrives.
					elInfo.GetComponent<AxeBullet>().targetNode = selElement.nodeClass;
					axeTimeRespawn = Time.realtimeSinceStartup;

					break;
				}
				else if (selElement == null)
				{
					break;
				}

				yield return null;
			}

		}

	}

	/// <summary>
	/// Plays the trail jitter for 0.8 s, then moves the boss object to the cell PortIterator has
	/// already written into nodeClass.
	/// </summary>
	IEnumerator PortMove(ElementInfo _element)
	{
		// The string form is what lets StopCoroutine("DoubleVision") here and in MoveEffect stop
		// it.
		StartCoroutine("DoubleVision", _element);
		yield return new WaitForSeconds(0.8f);
		StopCoroutine("DoubleVision");

		first_train.gameObject.SetActive(false);
		second_train.gameObject.SetActive(false);

		GeneratorLevel.s_GeneratorLevel.MoveTo(_element, _element.nodeClass.xPos, _element.nodeClass.yPos);

	}

	/// <summary>
	/// Places both trails on the boss, at alpha 0.3 and 0.1, then each frame moves them a little
	/// toward new random points within ±2 units. It runs until stopped by name.
	/// </summary>
	IEnumerator DoubleVision(ElementInfo _element)
	{

		SpriteRenderer spriteRender = renderer_boss_skin;

		first_train.gameObject.SetActive(true);
		second_train.gameObject.SetActive(true);

		first_train.transform.position = transform.position;
		second_train.transform.position = transform.position;

		first_train.color = new Color(first_train.color.r, first_train.color.g, first_train.color.b, 0.3f);
		second_train.color = new Color(first_train.color.r, first_train.color.g, first_train.color.b, 0.1f);

		while (true)
		{

			first_train.sprite = spriteRender.sprite;
			second_train.sprite = spriteRender.sprite;

			Vector3 target_first_train = new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y + Random.Range(-2f, 2f), transform.position.z);
			Vector3 target_second_train = new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y + Random.Range(-2f, 2f), transform.position.z);

			first_train.transform.position = Vector3.Lerp(first_train.transform.position, target_first_train, Time.deltaTime);
			second_train.transform.position = Vector3.Lerp(second_train.transform.position, target_second_train, Time.deltaTime);

			yield return null;
		}
	}

	/// <summary>
	/// Makes up to Count random picks (the same element can be picked again), then scans in order,
	/// so it returns null only if no element qualifies or the list is empty.
	/// </summary>
	ElementInfo FindRandomTarget()
	{
		List<ElementInfo> availableElements = GeneratorLevel.s_GeneratorLevel.GetListInWork();

		if (availableElements.Count > 0)
		{
			for (int i = 0; i < availableElements.Count; i++)
			{
				ElementInfo emptyRandomEl = availableElements[Random.Range(0, availableElements.Count)];

				if (emptyRandomEl.nodeObject != ElementInfo.TypeObject.BOSS &&
					emptyRandomEl.nodeObject != ElementInfo.TypeObject.MIRROR &&
					emptyRandomEl.nodeObject != ElementInfo.TypeObject.WALL &&
					emptyRandomEl.nodeObject != ElementInfo.TypeObject.TUMBLER &&
					emptyRandomEl.nodeClass.countForExplosion != -1)
				{
					return emptyRandomEl;
				}
			}

			for (int i = 0; i < availableElements.Count; i++)
			{
				ElementInfo emptyRandomEl = availableElements[i];

				if (emptyRandomEl.nodeObject != ElementInfo.TypeObject.BOSS &&
					emptyRandomEl.nodeObject != ElementInfo.TypeObject.MIRROR &&
					emptyRandomEl.nodeObject != ElementInfo.TypeObject.WALL &&
					emptyRandomEl.nodeObject != ElementInfo.TypeObject.TUMBLER &&
					emptyRandomEl.nodeClass.countForExplosion != -1)
				{
					return emptyRandomEl;
				}
			}

		}

		return null;
	}

	/// <summary>
	/// Draws 0 to 99 with the orange digit sprites. One digit sits at x 0; for two digits,
	/// blood_num_2 shows the tens at -0.12 and blood_num_1 shows the ones at +0.12, so 14 draws 1
	/// on the left and 4 on the right. Three or more digits only hide blood_num_2.
	/// </summary>
	public void SetBloodNumbers(int _num)
	{

		if (_num < 0)
		{
			return;
		}

		blood_num_2.gameObject.SetActive(false);

		string num = "" + _num;

		if (num.Length == 1)
		{
			blood_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num, GUIManager.NumberSpriteType.ORANGE_SMALL);
			blood_num_1.transform.localPosition = new Vector3(0f, -0.1f, 0);
		}
		else if (num.Length == 2)
		{
			blood_num_2.gameObject.SetActive(true);
			blood_num_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num.Substring(1, 1)), GUIManager.NumberSpriteType.ORANGE_SMALL);
			blood_num_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num.Substring(0, 1)), GUIManager.NumberSpriteType.ORANGE_SMALL);
			blood_num_1.transform.localPosition = new Vector3(0.12f, -0.1f, 0);
			blood_num_2.transform.localPosition = new Vector3(-0.12f, -0.1f, 0);
		}
	}

	/// <summary>
	/// _num counts from 1 and selects state_msg[_num - 1]; values past the end use the last
	/// message.
	/// </summary>
	public void Speak(int _num)
	{
		// The boss sound plays 1.5 s later, through SpeackSoundEmit called by name.
		Invoke("SpeackSoundEmit", 1.5f);

		Messages boss_emotion = GUIManager.s_GUIManager.mc_LevelGUI.mc_BossMessage.getMessage(GeneratorLevel.s_GeneratorLevel.current_level.skinBoss);

		if (boss_emotion.state_msg.Count > (_num - 1))
		{
			print(boss_emotion.state_msg[_num - 1]);

			// Bosses in rows below 5 get the bubble from InitTop, all others from InitBottom.
			if (mc_elementInfo.nodeClass.yPos < 5)
			{
				GUIManager.s_GUIManager.mc_LevelGUI.mc_BossMessage.InitTop(boss_emotion.state_msg[_num - 1], tr.position);
			}
			else
			{
				GUIManager.s_GUIManager.mc_LevelGUI.mc_BossMessage.InitBottom(boss_emotion.state_msg[_num - 1], tr.position);
			}
		}
		else
		{
			if (mc_elementInfo.nodeClass.yPos < 5)
			{
				GUIManager.s_GUIManager.mc_LevelGUI.mc_BossMessage.InitTop(boss_emotion.state_msg[boss_emotion.state_msg.Count - 1], tr.position);
			}
			else
			{
				GUIManager.s_GUIManager.mc_LevelGUI.mc_BossMessage.InitBottom(boss_emotion.state_msg[boss_emotion.state_msg.Count - 1], tr.position);
			}
		}
	}

	public void SpeackSoundEmit()
	{
		SoundsController.GetInstance().PlaySingle(boss_sound_type);
	}
}
