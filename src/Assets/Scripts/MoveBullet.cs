/*
 * Moves a bullet in a straight line across a 5×7 cell board and reacts to whatever trigger
 * collider it enters. The reaction depends on the other object's tag and its ElementInfo: zombies
 * are converted, mirrors turn the bullet 90 degrees, bosses absorb, take a hit or reflect it, and
 * boxes and jelly are pushed one cell along the grid in GeneratorLevel.s_GeneratorLevel.mapNodes.
 * Ice cracks, tumblers flip every mirror in play, and walls stop the bullet. Bullets are removed
 * through GeneratorLevel.DestroyInstanceBullet rather than Destroy, both on impact and when the
 * 3-second lifetime runs out.
 */
using UnityEngine;
using System;

public class MoveBullet : MonoBehaviour
{
	/// <summary>
	/// Found in Awake through the object tagged "GameCore"; it gives access to the GeneratorLevel
	/// that removes bullets and holds the explosion prefab.
	/// </summary>
	private ClassManager mc_ClassManager;

	/// <summary>
	/// World units per second. The movement in Update multiplies it by the xMove/yMove direction,
	/// and the collision code only tests those components for 1 and -1.
	/// </summary>
	public float speed = 0;
	[HideInInspector]
	public int xMove = 0;
	[HideInInspector]
	public int yMove = 0;

	/// <summary>
	/// While true, OnTriggerEnter2D ignores every contact. Update clears it 0.15 s after the bullet
	/// starts moving, so a fresh bullet does not react to colliders it overlaps when it appears.
	/// </summary>
	public bool isIgnoreColliderFlag = true;

	public bool isDestroyTimer;
	private float timeAtIgnoreCollider = 0;

	/// <summary>
	/// Seconds since the bullet spawned or was last redirected by a mirror or jelly. Both of those
	/// reset it, which gives the bullet a fresh 3 seconds on its new path.
	/// </summary>
	public float timeSelfDestroy;

	private Transform tr;

	private void Awake()
	{
		// Throws if no object carries the "GameCore" tag or that object lacks a ClassManager, so
		// the scene must provide one before bullets are created.
		mc_ClassManager = GameObject.FindGameObjectWithTag("GameCore").GetComponent<ClassManager>();
		tr = transform;
	}

	private void Update()
	{
		//check self-destroy
		timeSelfDestroy += Time.deltaTime;
		// The lifetime is fixed at 3 seconds, whatever value timeSelfDestroy held at spawn.
		// Resetting it to 0 here matters if the same object is later reused.
		if (timeSelfDestroy >= 3) {
			isDestroyTimer = true;
			timeSelfDestroy = 0;
			mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);
		}
		//base movement
		tr.position += new Vector3 (xMove * speed * Time.deltaTime, yMove * speed * Time.deltaTime, 0);
		if (isIgnoreColliderFlag)
		{
			timeAtIgnoreCollider += Time.deltaTime;
			if (timeAtIgnoreCollider >= 0.15f)
			{
				isIgnoreColliderFlag = false;
				timeAtIgnoreCollider = 0;
			}
		}
	}

	/// <summary>
	/// Branches on other.tag. The branches form three separate if-chains, but each tag matches only
	/// one branch. Most branches end by returning the bullet through DestroyInstanceBullet; mirror,
	/// jelly and boss-reflect contacts keep it alive with a new direction.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (isIgnoreColliderFlag == false) 
		{
			if (other.tag == "Zombie") 
			{
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				if (tempData.nodeClass != null) 
				{
					// About a 10% chance of a fear sound. The int Random.Range excludes its upper
					// bound, so Z_FEAR_5 itself is never chosen.
					int rand = UnityEngine.Random.Range (0, 100);
					if (rand < 10) 
					{
						SoundsController.GetInstance().PlaySingle((SoundsController.Track)UnityEngine.Random.Range ((int)SoundsController.Track.Z_FEAR_1, (int)SoundsController.Track.Z_FEAR_5));
					}
					mc_ClassManager.mc_GeneratorLevel.ChangeZombie (tempData, true);
				}
				mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);
			}
			else if (other.tag == "Mirror") 
			{
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				Vector3 posTempTrans = other.transform.position;
				int xMoveSpawm = 0;
				int yMoveSpawm = 0;
				// The mirror's cell value picks the turn. Example: a bullet moving right (xMove 1)
				// into a mirror with value 100 leaves moving down (yMove -1); with value 101 it
				// leaves moving up. Any other value leaves both spawn values at 0, so the
				// direction does not change.
				if (xMove == 1) 
				{
					if (tempData.nodeClass.countForExplosion == 100) { yMoveSpawm = -1; }
					if (tempData.nodeClass.countForExplosion == 101) { yMoveSpawm = 1; }
				} 
				else if (xMove == -1) 
				{
					if (tempData.nodeClass.countForExplosion == 100) { yMoveSpawm = 1; }
					if (tempData.nodeClass.countForExplosion == 101) { yMoveSpawm = -1; }
				}
				if (yMove == -1) 
				{
					if (tempData.nodeClass.countForExplosion == 100) { xMoveSpawm = 1; }
					if (tempData.nodeClass.countForExplosion == 101) { xMoveSpawm = -1; }
				} 
				else if (yMove == 1) 
				{
					if (tempData.nodeClass.countForExplosion == 100) { xMoveSpawm = -1; }
					if (tempData.nodeClass.countForExplosion == 101) { xMoveSpawm = 1; }
				}
				// The bullet snaps to the mirror's centre before turning, so the new path runs
				// along the mirror's column or row rather than from the contact point.
				if (xMoveSpawm != 0) 
				{
					tr.position = posTempTrans;
					xMove = xMoveSpawm;
					yMove = 0;
				}
				if (yMoveSpawm != 0) 
				{
					tr.position = posTempTrans;
					yMove = yMoveSpawm;
					xMove = 0;
				}
				tempData.parent_anim.SetTrigger ("VibroEmit");

				timeSelfDestroy = 0;

				SoundsController.GetInstance().PlaySingle(SoundsController.Track.Mirror);
			}
			else if (other.tag == "Boss") 
			{
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				ActionOnBoss tempAB = other.GetComponent<ActionOnBoss> ();
				// EXPLOSION bosses take a hit and consume the bullet, and ABSORB bosses only
				// consume it. REFLECT reverses the horizontal component if it is nonzero,
				// otherwise the vertical one, and the bullet keeps flying.
				if (tempData.nodeProperties == ElementInfo.TypeProperies.EXPLOSION) 
				{
					mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);
					tempAB.HitToBoss ();
				}
				else  if (tempData.nodeProperties == ElementInfo.TypeProperies.ABSORB)
				{
					mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);
				}
				else  if (tempData.nodeProperties == ElementInfo.TypeProperies.REFLECT)
				{
					if (xMove > 0) 
					{
						xMove = -1;
					}
					else if (xMove < 0)
					{
						xMove = 1;
					}
					else if (yMove > 0)
					{
						yMove = -1;
					}
					else if (yMove < 0)
					{
						yMove = 1;
					}
				}
			}
			if (other.tag == "Box") 
			{
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				if (tempData.nodeClass != null) 
				{
					BoxSmoothMove tempBSM = other.GetComponent<BoxSmoothMove> ();
					// The box's grid cell is shifted one step in the bullet's travel direction to
					// get the cell it is pushed into.
					Vector2 tempVect = new Vector2 (tempData.nodeClass.xPos, tempData.nodeClass.yPos);
					bool heightBox = false;

					if (xMove == 1) 
					{
						tempVect.x++;
					} 
					else if (xMove == -1) 
					{
						tempVect.x--;
					}
					if (yMove == -1) 
					{
						tempVect.y--;
					} 
					else if (yMove == 1) 
					{
						tempVect.y++;
					}
					// The board spans x 0..4 and y 0..6. Pushes inside it go through mapNodes, and
					// pushes past the edge take the else branch.
					if ((tempVect.x <= 4) && (tempVect.x >= 0) && (tempVect.y <= 6) && (tempVect.y >= 0)) 
					{
						try
						{
							Node tempPosNode = GeneratorLevel.s_GeneratorLevel.mapNodes [(int)tempVect.x, (int)tempVect.y];
							Node oldNode = tempData.nodeClass;

							// A cell value of -1 is treated as free. The box's ElementInfo moves
							// to the target node, that node gets the box value 22, and the old
							// node is cleared to -1 and null.
							if (tempPosNode.countForExplosion == -1) 
							{
								tempPosNode.xPos = (int)tempVect.x;
								tempPosNode.yPos = (int)tempVect.y;

								tempPosNode.elementInfo = tempData;
								tempPosNode.elementInfo.nodeClass = tempPosNode;
								tempPosNode.countForExplosion = 22;

								oldNode.countForExplosion = -1;
								oldNode.elementInfo = null;
							} 
							else 
							{
								// The target cell is occupied, so the box does not move. The
								// bullet explodes, the box vibrates, and the return skips the
								// slide setup below.
								BulletExplosion (other);
								tempData.anim.SetTrigger ("VibroEmit");
								mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);

								SoundsController.GetInstance().PlaySingle(SoundsController.Track.ActionBox);

								return;
							}
							tempPosNode.elementInfo.timeCoolDown = 0;
						}
						catch(Exception e)
						{
							print (e.Message);
						}
					}
					else
					{
						// Pushed off the board: the node keeps the box but is marked free (-1),
						// and its coordinates are set outside the grid so the box slides off
						// screen.
						tempData.nodeClass.countForExplosion = -1;
						tempData.nodeClass.xPos = (int)tempVect.x;
						tempData.nodeClass.yPos = (int)tempVect.y;
					}
					// Grid to world: x*1.5-3 and y*1.5-4.5. Example: cell (2,3) maps to (0,0), and
					// cell (5,3) off the right edge maps to (4.5,0). BoxSmoothMove then animates
					// toward that point.
					tempBSM.targetPos = new Vector3(tempVect.x * 1.5f - 3 , tempVect.y * 1.5f - 4.5f , other.transform.position.z);
					tempBSM.isMove = true;
					tempBSM.isOutRange = heightBox;
				}

				// Also reached when the box has no node, so the bullet is always consumed here.
				BulletExplosion (other);
				mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);

				SoundsController.GetInstance().PlaySingle(SoundsController.Track.ActionBox);
			} 
			else if (other.tag == "Ice") 
			{
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				if (tempData.nodeClass != null) 
				{
					SubData tempBSD = tempData.GetComponent<SubData> ();
					// Ice takes two hits. At count_to_crash 2 it cracks and shows the crashed
					// sprite. On any other count it spawns death particles, frees its cell (-1)
					// and is destroyed.
					if (tempData.count_to_crash == 2) 
					{
						tempData.count_to_crash--;
						tempBSD.ice_renderer.sprite = tempBSD.ice_crash;
						tempBSD.particles_crash.Play ();
					} 
					else 
					{
						GameObject dead_particles = Instantiate (tempBSD.particles_dead.gameObject, tempBSD.transform.position, Quaternion.identity) as GameObject;
						dead_particles.GetComponent<ParticleSystem> ().Play ();
						tempData.nodeClass.countForExplosion = -1;
						Destroy (tempData.gameObject);
					}
				}
				mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);

				SoundsController.GetInstance().PlaySingle(SoundsController.Track.ActionIce);
			}

			if (other.tag == "Jelly") 
			{
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				if (tempData.nodeClass != null) 
				{
					// Only jelly whose cell holds 24 reacts. Any other jelly contact does nothing,
					// and the bullet passes on.
					if (tempData.nodeClass.countForExplosion == 24) 
					{
						BoxSmoothMove tempBSM = other.GetComponent<BoxSmoothMove> ();
						Vector2 tempVect = new Vector2 (tempData.nodeClass.xPos, tempData.nodeClass.yPos);
						bool heightBox = false;
						timeSelfDestroy = 0;

						// The jelly is pushed one cell in the bullet's original direction while
						// the bullet's own direction is reversed, so it bounces back and keeps
						// flying.
						if (xMove == 1) 
						{
							tempVect.x++;
							xMove = -1;
						} 
						else if (xMove == -1) 
						{
							tempVect.x--;
							xMove = 1;
						}
						if (yMove == -1) 
						{
							tempVect.y--;
							yMove = 1;
						} 
						else if (yMove == 1) 
						{
							tempVect.y++;
							yMove = -1;
						}
						try
						{
							tempData.anim.SetTrigger("VibroEmit");
							if ((tempVect.x <= 4) && (tempVect.x >= 0) && (tempVect.y <= 6) && (tempVect.y >= 0)) 
							{
								Node tempPosNode = GeneratorLevel.s_GeneratorLevel.mapNodes [(int)tempVect.x, (int)tempVect.y];
								Node oldNode = tempData.nodeClass;

								// The same cell move as for a box, but with the jelly value 24.
								if (tempPosNode.countForExplosion == -1) 
								{
									tempPosNode.xPos = (int)tempVect.x;
									tempPosNode.yPos = (int)tempVect.y;

									tempPosNode.elementInfo = tempData;
									tempPosNode.elementInfo.nodeClass = tempPosNode;
									tempPosNode.countForExplosion = 24;

									oldNode.countForExplosion = -1;
									oldNode.elementInfo = null;
								} 
								else 
								{
									SoundsController.GetInstance().PlaySingle(SoundsController.Track.ActionJelly);
									return;
								}
								tempPosNode.elementInfo.timeCoolDown = 0;
							}
							else
							{
								tempData.nodeClass.countForExplosion = -1;
								tempData.nodeClass.xPos = (int)tempVect.x;
								tempData.nodeClass.yPos = (int)tempVect.y;
							}
						}
						catch(Exception e)
						{
							print (e.Message);
						}
						tempBSM.targetPos = new Vector3(tempVect.x * 1.5f - 3 , tempVect.y * 1.5f - 4.5f , other.transform.position.z);
						tempBSM.isMove = true;
						tempBSM.isOutRange = heightBox;

						SoundsController.GetInstance().PlaySingle(SoundsController.Track.ActionJelly);
					}
				}
			} 
			else if (other.tag == "Tumbler") 
			{
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				if (tempData.nodeClass != null) 
				{
					Vector2 tempVect = new Vector2 (tempData.nodeClass.xPos, tempData.nodeClass.yPos);
					string s = string.Empty;
					// A tumbler switches state only when hit from the side matching its current
					// state (for example, state 30 hit by a bullet moving right becomes 32). A hit
					// from any other side leaves s empty.
					if (tempData.nodeClass.countForExplosion == 30)  //cell's count
					{
						if ((xMove == 1) && (tempData.isRightOrentation == false)) 
						{
							print ("horisont left");
							s = "tumbler_blue";
							tempData.isRightOrentation = true;
							tempData.nodeClass.countForExplosion = 32; //new count
						} 
					} 
					else if (tempData.nodeClass.countForExplosion == 32) //cell's count
					{
						if ((xMove == -1) && (tempData.isRightOrentation == true)) 
						{
							print ("horisont right");
							s = "tumbler_red";
							tempData.isRightOrentation = false;
							tempData.nodeClass.countForExplosion = 30; //new count
						}
					}
					else if (tempData.nodeClass.countForExplosion == 31) //cell's count
					{
						if ((yMove == 1) && (tempData.isRightOrentation == true)) 
						{
							print ("horisont bottom");
							s = "tumbler_red";
							tempData.isRightOrentation = false;
							tempData.nodeClass.countForExplosion = 33; //new count
						}
					}
					else if (tempData.nodeClass.countForExplosion == 33) //cell's count
					{
						if ((yMove == -1) && (tempData.isRightOrentation == false)) 
						{
							print ("horisont top");
							s = "tumbler_blue";
							tempData.isRightOrentation = true;
							tempData.nodeClass.countForExplosion = 31; //new count
						}
					}

					if (string.IsNullOrEmpty (s) == false)
					{
						tempData.anim.Play (s, 0, 0);
						// After a flip, every mirror in GetListInWork swaps between 100 and 101
						// and updates its animator bools. The tumbler sound is played once per
						// listed element.
						foreach (ElementInfo eI in GeneratorLevel.s_GeneratorLevel.GetListInWork ()) 
						{
							SoundsController.GetInstance().PlaySingle(SoundsController.Track.ActionTumbler);
							if (eI.nodeClass.countForExplosion == 100) 
							{
								eI.nodeClass.countForExplosion = 101;
								eI.anim.SetBool ("mirror_left", false);
								eI.anim.SetBool ("mirror_right", true);
							} 
							else if (eI.nodeClass.countForExplosion == 101) 
							{
								eI.nodeClass.countForExplosion = 100;
								eI.anim.SetBool ("mirror_right", false);
								eI.anim.SetBool ("mirror_left", true);
							}
						}
					}
					else
					{
						// A tumbler hit from the wrong side only shows the impact effect. The
						// bullet is destroyed either way.
						BulletExplosion (other);
					}
				}
				mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);
			} 
			else if (other.tag == "Rip") 
			{
				// A Rip object cannot be moved or changed; it only shows the impact effect and
				// vibrates.
				BulletExplosion (other);
				ElementInfo tempData = other.GetComponent<ElementInfo> ();
				tempData.anim.SetTrigger ("VibroEmit");
				mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);

				SoundsController.GetInstance().PlaySingle(SoundsController.Track.ActionWall);
			} 
			else if (other.tag == "Wall") 
			{
				mc_ClassManager.mc_GeneratorLevel.DestroyInstanceBullet (gameObject);
			}
		}
	}

	/// <summary>
	/// Spawns the explosion prefab at the bullet, rotated to face the object that was hit. A
	/// horizontal offset over 0.2 picks the left or right rotation. An offset under 0.2 picks up or
	/// down from the y comparison, so at most one effect spawns. An offset of exactly 0.2 spawns
	/// none.
	/// </summary>
	private void BulletExplosion(Collider2D other)
	{
		Vector3 vect1 = gameObject.transform.position;
		Vector3 vect2 = other.transform.position;
		if (vect2.x > vect1.x && vect2.x-vect1.x > 0.2f) 
		{
			Instantiate (mc_ClassManager.mc_GeneratorLevel.bullet_explosion_instance, gameObject.transform.position, Quaternion.Euler (new Vector3 (0, -90, 0)));
		} 
		else if (vect2.x < vect1.x &&  vect1.x-vect2.x > 0.2f) 
		{
			Instantiate (mc_ClassManager.mc_GeneratorLevel.bullet_explosion_instance, gameObject.transform.position, Quaternion.Euler (new Vector3 (0, 90, 0)));
		}
		if (vect2.y < vect1.y &&  Mathf.Abs(vect1.x-vect2.x) < 0.2f) 
		{
			Instantiate (mc_ClassManager.mc_GeneratorLevel.bullet_explosion_instance, gameObject.transform.position, Quaternion.Euler (new Vector3 (-90, 90, 0)));
		}
		else if (vect2.y > vect1.y && Mathf.Abs(vect2.x - vect1.x) < 0.2f) 
		{
			Instantiate (mc_ClassManager.mc_GeneratorLevel.bullet_explosion_instance, gameObject.transform.position, Quaternion.Euler (new Vector3 (90, 90, 0)));
		}
	}
}
