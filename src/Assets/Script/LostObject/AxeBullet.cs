/*
 * Moves an axe from its spawn point toward the world position of targetNode. On arrival or
 * overshoot it spawns an explosion, marks the node with -1, destroys the target and itself, and
 * plays a hit sound for the boss skin.
 */
using UnityEngine;

public class AxeBullet : MonoBehaviour
{
	public Node targetNode;
	public GameObject explosion_effect;

	private Transform tr;

	private Vector3 startMovePos;
	private Vector3 finishMovePos;

	private float timeAtIgnoreCollider;
	private bool isIgnoreColliderFlag = true;
	private bool isPositionCorrect;

	/// <summary>
	/// Distance from the last frame; if the distance grows, the axe has passed its target.
	/// </summary>
	private float lastTargetPos;

	void Awake()
	{
		tr = transform;
	}

	void Update()
	{
		if (targetNode != null)
		{
			// The path is fixed the first time a target is set, so later moves of the target are
			// not followed.
			if (!isPositionCorrect)
			{
				isPositionCorrect = true;
				startMovePos = tr.position;
				finishMovePos = GeneratorLevel.s_GeneratorLevel.GetMoveToPos(targetNode.elementInfo, targetNode.xPos, targetNode.yPos);

				lastTargetPos = Vector3.Distance(tr.position, finishMovePos);
			}

			// Moves by the full start-to-target vector times 1.5 per second, so the axe arrives in
			// about 0.67 s whatever the distance.
			tr.Translate((new Vector3(finishMovePos.x, finishMovePos.y, tr.position.z) - startMovePos) * Time.deltaTime * 1.5f);
		}

		if (isIgnoreColliderFlag)
		{
			timeAtIgnoreCollider += Time.deltaTime;
			// Clears the flag 0.15 s after spawn.
			if (timeAtIgnoreCollider >= 0.15f)
			{
				isIgnoreColliderFlag = false;
				timeAtIgnoreCollider = 0f;
			}
		}

		float distance = Vector3.Distance(tr.position, finishMovePos);

		// The overshoot check catches frames whose step jumps past the 0.02 radius.
		if (distance < 0.02f || lastTargetPos < distance)
		{
			Instantiate(explosion_effect, finishMovePos, Quaternion.identity);

			if (targetNode != null)
			{
				if (targetNode.elementInfo != null)
				{
					// -1 marks the node so FindRandomTarget no longer chooses it.
					targetNode.countForExplosion = -1;
					GeneratorLevel.s_GeneratorLevel.DestroyInstanceObject(targetNode.elementInfo);
				}
			}


			GeneratorLevel.s_GeneratorLevel.DestroyInstanceObject(GetComponent<ElementInfo>());
			
			if(GeneratorLevel.s_GeneratorLevel.current_level.skinBoss == Level.SkinsBoss.LAMBERJAK)
			{
				SoundsController.GetInstance().PlaySingle(SoundsController.Track.Hit_Topor);
			}
			else if(GeneratorLevel.s_GeneratorLevel.current_level.skinBoss == Level.SkinsBoss.GOLEM)
			{
				SoundsController.GetInstance().PlaySingle(SoundsController.Track.Hit_Stone);
			}
		}

		lastTargetPos = distance;
	}
}
