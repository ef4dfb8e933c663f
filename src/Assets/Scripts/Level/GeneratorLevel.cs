/*
 * Builds and tears down the 5 by 7 playing field: it parses a puzzle level's zone string or a
 * survival level's colour counts, creates zombies, walls, mirrors, bosses and other obstacles on
 * grid cells, and records each one in mapNodes. Zombies, walls, mirrors and bullets come from
 * per-type pools (the listBuffer lists) when possible and go back there on removal.
 * listObjectsInWork and listBulletInWork track everything live so that ClearZone can empty the
 * field. ChangeZombie handles a hit on an explodable element, either swapping it for the next
 * lower zombie tier or starting its explosion. ExplosionZombie turns an explosion into four
 * bullets. The single instance is published in s_GeneratorLevel on Awake, and the loading code
 * reads its own state through it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GeneratorLevel : MonoBehaviour {

	// Zombie
	public GameObject test_test;
	/// <summary>
	/// Zombie prefabs by health tier: GetInstanceObject maps code 0 to red, 1 to yellow, 2 to green
	/// and 3 to blue. Each hit lowers the code by one, so blue survives the most hits.
	/// </summary>
	public GameObject red_zombie_instance;
	public GameObject green_zombie_instance;
	public GameObject yellow_zombie_instance;
	public GameObject blue_zombie_instance;
	public GameObject bullet_instance;
	public GameObject mirror_instance;
	public GameObject wall_instance;
	public GameObject axe_instance;
	public GameObject stone_instance;
	public GameObject box_instance;
	public GameObject ice_instance;
	public GameObject jelly_instance;
	public GameObject tumbler_instance;
	public GameObject bullet_explosion_instance;

	// BOSS LEVEL PREFAB
	public GameObject boss_pumpkin;
	/// <summary>
	/// Boss prefabs, together with boss_pumpkin above, are chosen by Level.skinBoss in
	/// GetInstanceObject. boss_pumpkin is also used for any skin not listed there.
	/// </summary>
	public GameObject boss_pumpkin_z;
	public GameObject boss_ghost_e;
	public GameObject boss_drakula_l;
	public GameObject boss_mummy;
	public GameObject boss_vampire;
	public GameObject boss_negar_z;
	public GameObject boss_lamberjak;
	public GameObject boss_golem;
	public GameObject boss_vedma;

	// EFFECTS MODULE OBJECTS
	public GameObject boss_hit_effect;
	public GameObject boss_tumb_effect;
	public GameObject boss_hp_minus;

	// LEVELS BACKGROUND
	public SpriteRenderer bacground_level_renderer;
	public Sprite bg_pumpkin;
	public Sprite bg_forest;
	public Sprite bg_vampire;
	public Sprite bg_mummy;
	public Sprite bg_zombie;

	// GLOBAL INFO GAME OBJECT FIELDS
	[HideInInspector]
	public int current_zone_id; // id уровня
	/// <summary>
	/// Sub-level index stored by LoadPazzleToGame; it selects which zone string and touch count the
	/// Level supplies.
	/// </summary>
	[HideInInspector]
	public int current_sub_id = 1; // id подуровня
	/// <summary>
	/// Assigned by LoadPazzleToGame before any object is created, because walls and mirrors read
	/// current_level.map when they come out of GetInstanceObject.
	/// </summary>
	[HideInInspector]
	public Level current_level; // Сформированный уровень
	/// <summary>
	/// Set only by LoadArcadaToGame; puzzle loading leaves it as it was.
	/// </summary>
	[HideInInspector]
	public RandomLevel current_RandomLevel; // Сформированный случайный уровень
	[HideInInspector]
	public bool isRandomLevel; // На уровне режим Survival или нет ?
	/// <summary>
	/// Both counters are reset to 0 on each load. Zombies add one when handed out by
	/// GetInstanceObject (codes 0 to 3) and lose one when returned to a pool. Bullets are counted
	/// the same way through GetInstanceBullet and DestroyInstanceBullet.
	/// </summary>
	[HideInInspector]
	public int stat_zombie_in_zone; // Контроль существующих юнитов
	[HideInInspector]
	public int stat_bullet_in_zone; // Контроль существующих пуль
	/// <summary>
	/// Touches left in this zone; it is changed here only through SetUserClickOnLevel and
	/// UseUserClickOnLevel, which also update the top panel.
	/// </summary>
	[HideInInspector]
	public int stat_click_user;
	[HideInInspector]
	public bool isBoss;
	/// <summary>
	/// Boss element of the current zone, set when a boss entry is parsed and cleared by ClearZone.
	/// The portal logic in LoadPazzleToGame treats a non-null value as a boss placed earlier in the
	/// same zone string, so it must be cleared before the next load.
	/// </summary>
	[HideInInspector]
	public ElementInfo current_Boss;

	/// <summary>
	/// Assigned in Awake; if several GeneratorLevel objects wake, the last one to run overwrites
	/// the others.
	/// </summary>
	public static GeneratorLevel s_GeneratorLevel;

	// All map (5 x 7) besaiared with NODES, this NODES contains state-info our zombie.
	public Node [,] mapNodes = new Node[5,7];

	// BUFFERS FOR OPTIMIZE
	public List<ElementInfo> listBuffer_Red = new List<ElementInfo>();
	/// <summary>
	/// Pools of inactive objects by type. DestroyInstanceObject appends to the end and
	/// GetInstanceObject takes index 0, so reuse is first in, first out. Boss, axe, box, ice, jelly
	/// and tumbler objects have no pool and are destroyed instead.
	/// </summary>
	public List<ElementInfo> listBuffer_Yellow = new List<ElementInfo>();
	public List<ElementInfo> listBuffer_Green = new List<ElementInfo>();
	public List<ElementInfo> listBuffer_Blue = new List<ElementInfo>();
	public List<ElementInfo> listBuffer_Mirror = new List<ElementInfo>();
	public List<ElementInfo> listBuffer_Wall = new List<ElementInfo>();
	private List<MoveBullet> listBuffer_Bullet = new List<MoveBullet>();

	// This zomes, allready in useds
	private List<ElementInfo> listObjectsInWork = new List<ElementInfo>();
	/// <summary>
	/// Everything currently handed out. The Get methods add to these lists, and ClearZone drains
	/// them.
	/// </summary>
	private List<MoveBullet> listBulletInWork = new List<MoveBullet>();

	// Offset for zombie and NODES
	private float xOffset = 1.5f;
	private float yOffset = 1.5f;
	/// <summary>
	/// Grid-to-world mapping used by every placement: world x = xPos + xOffset * column and world y
	/// = yPos + yOffset * row. Columns 0 to 4 span -3 to 3, rows 0 to 6 span -4.5 to 4.5, and cell
	/// (2,3) lands at (0,0).
	/// </summary>
	private float xPos = -3.0f;
	private float yPos = -4.5f;

	// Const cnt for loop
	private int cnt_columns = 5;
	private int cnt_rows = 7;
	/// <summary>
	/// Equals cnt_columns times cnt_rows (5 × 7), the number of cells, and caps how many zombies a
	/// survival level may request.
	/// </summary>
	private const int cnt_max_objects = 35;

	// TOUCHES CALC
	private int calcToAddTouch = 0;
	/// <summary>
	/// Survival chain counters: ChangeZombie zeroes both on a call with isBulletDetect false and
	/// increments them on each explosion. They therefore count the explosions since the last call
	/// not caused by a bullet.
	/// </summary>
	private int calcToAddScore = 0;

	private void Awake(){
		GeneratorLevel.s_GeneratorLevel = this;
	}

	public void SetUserClickOnLevel(int _cnt){
		this.stat_click_user = _cnt;
		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.SetTouch (_cnt);
	}

	public void UseUserClickOnLevel(){
		this.stat_click_user--;
		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Top_Panel_GUI.SetTouch (this.stat_click_user);
	}

	/// <summary>
	/// Changes the node and forming next node
	/// </summary>
	/// <returns>node pointer</returns>
	/// <param name="_currentElement">Current element.</param>
	/// <param name="isBulletDetect">If set to <c>true</c> is bullet detect.</param>
	public ElementInfo ChangeZombie(ElementInfo _currentElement, bool isBulletDetect){

		// Only a hit not caused by a bullet starts a new chain; bullet-triggered calls keep
		// counting from the previous explosions.
		if (!isBulletDetect) {
			calcToAddTouch = 0;
			calcToAddScore = 0;
		}

		// NODE pointer
		Node zom_node = _currentElement.nodeClass;

		// The node's counter is the tier code, so decrementing it selects the next lower zombie:
		// blue (3) becomes green (2), and red (0) drops to -1 and explodes. The decrement runs for
		// every element, including ones without the EXPLOSION property.
		zom_node.countForExplosion--;

		if (zom_node.countForExplosion >= 0 && _currentElement.nodeProperties == ElementInfo.TypeProperies.EXPLOSION) {
			// PATH ZOMBIE UP

			this.DestroyInstanceObject (_currentElement);
			// The old element goes back to its pool before the replacement is fetched, and the
			// replacement takes over the same node and grid position.
			ElementInfo newZombieElement = this.GetInstanceObject (zom_node.countForExplosion);

			// set new zombie height
			zom_node.countForExplosion = _currentElement.nodeClass.countForExplosion;
			newZombieElement.nodeClass = zom_node;
			newZombieElement.transform.position = new Vector2 (xPos + xOffset*zom_node.xPos, yPos + yOffset*zom_node.yPos);
			newZombieElement.GetComponent<ActionOnZombie> ().ShowAnimation ();
			SoundsController.GetInstance ().PlaySingle (SoundsController.Track.Z_UP);

			// The node now points at the replacement, which is also returned; every other path
			// through the method returns null.
			zom_node.elementInfo = newZombieElement;

			return newZombieElement;

		} else if (zom_node.countForExplosion < 0 && _currentElement.nodeProperties == ElementInfo.TypeProperies.EXPLOSION) {
			// PATH ZOMBIE EXPLOSION IN SEARCH IN SURVIVAL MODE

			if (isRandomLevel) {
				// Survival rewards: every third explosion in a chain adds one touch. Each
				// explosion also adds score by its place in the chain: 1st gives nothing, 2nd to
				// 3rd +1, 4th to 6th +2, and 7th onward +3. A chain of five explosions adds
				// 0+1+1+2+2 = 6 points and one touch.
				calcToAddTouch++;
				calcToAddScore++;

				if (calcToAddTouch == 3) {
					calcToAddTouch = 0;
					SetUserClickOnLevel (stat_click_user + 1);
				}

				if (calcToAddScore > 1 && calcToAddScore < 4) {
					GameCore.s_GameCore.user_score +=1;
				} else if (calcToAddScore > 3 && calcToAddScore < 7) {
					GameCore.s_GameCore.user_score +=2;
				} else if (calcToAddScore > 6) {
					GameCore.s_GameCore.user_score +=3;
				}

				GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Bottom_Panel_GUI.SetScore (GameCore.s_GameCore.user_score);
			}

			GameCore.s_GameCore.isZombieExplAnimation = true;
			// With its collider disabled, the exploding element receives no further collisions
			// while its animation plays.
			_currentElement.GetComponent<Collider2D> ().enabled = false;

			// The flag keeps a second call on an exploding element from restarting the trigger and
			// sound. Of the zombie branches in GetInstanceObject, only the red one clears it on
			// reuse.
			if (!_currentElement.isExplosionProcess) {

				_currentElement.isExplosionProcess = true;
				_currentElement.anim.SetTrigger ("isExplosion");

				// Random.Range with int arguments excludes the upper bound, so the track is an
				// enum value from Z_EX_1 up to but not including Z_FEAR_1.
				SoundsController.GetInstance ().PlaySingle ((SoundsController.Track)UnityEngine.Random.Range ((int)SoundsController.Track.Z_EX_1, (int)SoundsController.Track.Z_FEAR_1));
			}
		}

		return null;
	}

	/// <summary>
	/// Explosions the zombie.
	/// </summary>
	/// <param name="_explZombie">Expl zombie.</param>
	public void ExplosionZombie(ElementInfo _explZombie){

		// Fires four bullets from the element's position, rotated to face left, right, down and
		// up. Only the xMove or yMove set on each one gives its direction, because
		// DestroyInstanceBullet zeroes both when a bullet is pooled.
		Vector3 _posInstance = _explZombie.gameObject.transform.position;

		(this.GetInstanceBullet (_posInstance, Quaternion.Euler (0f, 0f, 90f))).xMove = -1;
		(this.GetInstanceBullet (_posInstance, Quaternion.Euler (0f, 0f, -90f))).xMove = 1;
		(this.GetInstanceBullet (_posInstance, Quaternion.Euler (0f, 0f, 180f))).yMove = -1;
		(this.GetInstanceBullet (_posInstance, Quaternion.Euler (0f, 0f, 0f))).yMove = 1;
	}

	/// <summary>
	/// Gets the instance bullet.
	/// </summary>
	/// <returns>The instance bullet.</returns>
	/// <param name="_posInstance">Position instance.</param>
	/// <param name="_quaterion">Quaterion angle.</param>
	public MoveBullet GetInstanceBullet(Vector3 _posInstance, Quaternion _quaterion){

		// Reuses the first pooled bullet if there is one, otherwise instantiates the prefab.
		// Either way the bullet is activated, tracked as in work and counted in
		// stat_bullet_in_zone.
		MoveBullet current_bullet;

		// LOOKING IN BUFFER
		if (this.listBuffer_Bullet.Count > 0) {

			current_bullet = this.listBuffer_Bullet [0];
			current_bullet.transform.position = _posInstance;
			current_bullet.transform.rotation = _quaterion;
			// Only reused bullets get isIgnoreColliderFlag set here; a freshly instantiated bullet
			// keeps the prefab's value.
			current_bullet.isIgnoreColliderFlag = true;
			this.listBuffer_Bullet.RemoveAt (0);

		} else {
			
			GameObject _new_bullet = (GameObject.Instantiate (bullet_instance, _posInstance, _quaterion) as GameObject);
			current_bullet = _new_bullet.GetComponent<MoveBullet> ();
		}

		current_bullet.gameObject.SetActive (true);
		this.listBulletInWork.Add (current_bullet);

		// Control
		this.stat_bullet_in_zone++;

		return current_bullet;
	}

	/// <summary>
	/// Destroies the instance bullet.
	/// </summary>
	/// <param name="_elementDestroy">Element destroy.</param>
	public void DestroyInstanceBullet(GameObject _elementDestroy){

		// A null argument is ignored and changes neither list nor counter. A pooled bullet has its
		// timer and direction zeroed, so it stays still until a caller sets xMove or yMove again.
		if (_elementDestroy != null) {
			
			_elementDestroy.gameObject.SetActive (false);
			MoveBullet current_bullet = _elementDestroy.GetComponent<MoveBullet> ();
			current_bullet.timeSelfDestroy = 0f;
			current_bullet.xMove = 0;
			current_bullet.yMove = 0;
			this.listBulletInWork.Remove (current_bullet);
			this.listBuffer_Bullet.Add (current_bullet);

			this.stat_bullet_in_zone--;
		}
	}

	/// <summary>
	/// Gets the instance object.
	/// </summary>
	/// <returns>The instance object.</returns>
	/// <param name="_number">Number = 0,1,2,3 or 100,101 and 20X elements</param>
	/// <param name="_level">Level.</param>
	public ElementInfo GetInstanceObject(int _number, Level _level = null){

		// RED ZOMBIE
		if (_number == 0) {

			// Dispatch by code: 0 to 3 zombies, 4 wall, 100/101 mirror facing left/right, 45 to 60
			// boss (only when a Level is passed), 22 box, 23 ice, 24 jelly, 30 to 33 tumbler, 200
			// axe, 201 stone; any other code returns null. Codes 0 to 4, 100 and 101 draw from
			// pools, and the rest are always instantiated.
			ElementInfo current_object;

			// LOOKING IN BUFFER
			if (this.listBuffer_Red.Count > 0) {

				current_object = this.listBuffer_Red [0];
				this.listBuffer_Red.RemoveAt (0);

			} else {

				GameObject _new_object = (GameObject.Instantiate (red_zombie_instance) as GameObject);
				current_object = _new_object.GetComponent<ElementInfo> ();
			}
				
			current_object.nodeObject = ElementInfo.TypeObject.RED_ZOMBIE;

			current_object.gameObject.SetActive(true);

			// Starting the idle clip at a random normalised time offsets each zombie's animation
			// from its neighbours.
			current_object.anim.Play ("idle", 0, UnityEngine.Random.Range(0f,1f));
			// A red zombie is the tier that explodes, so the collider and explosion flag that
			// ChangeZombie turns off are restored here on reuse.
			current_object.GetComponent<Collider2D>().enabled = true;
			current_object.isExplosionProcess = false;

			this.listObjectsInWork.Add (current_object);

			// Control
			this.stat_zombie_in_zone++;

			return current_object;
		}

		// YELLOW ZOMBIE
		if (_number == 1) {

			ElementInfo current_object;

			// LOOKING IN BUFFER
			if (this.listBuffer_Yellow.Count > 0) {

				current_object = this.listBuffer_Yellow[0];
				this.listBuffer_Yellow.RemoveAt (0);

			} else {

				GameObject _new_object = (GameObject.Instantiate (yellow_zombie_instance) as GameObject);
				current_object = _new_object.GetComponent<ElementInfo> ();
			}

			current_object.nodeObject = ElementInfo.TypeObject.YELLOW_ZOMBIE;

			current_object.gameObject.SetActive(true);

			current_object.anim.Play ("idle", 0, UnityEngine.Random.Range(0f,1f));
			this.listObjectsInWork.Add (current_object);

			// Control
			this.stat_zombie_in_zone++;

			return current_object;
		}

		// GREEN ZOMBIE
		if (_number == 2) {

			ElementInfo current_object;

			// LOOKING IN BUFFER
			if (this.listBuffer_Green.Count > 0) {

				current_object = this.listBuffer_Green[0];
				this.listBuffer_Green.RemoveAt (0);

			} else {

				GameObject _new_object = (GameObject.Instantiate (green_zombie_instance) as GameObject);
				current_object = _new_object.GetComponent<ElementInfo> ();
			}

			current_object.nodeObject = ElementInfo.TypeObject.GREEN_ZOMBIE;

			current_object.gameObject.SetActive(true);

			current_object.anim.Play ("idle", 0, UnityEngine.Random.Range(0f,1f));
			this.listObjectsInWork.Add (current_object);

			// Control
			this.stat_zombie_in_zone++;

			return current_object;
		}

		// BLUE ZOMBIE
		if (_number == 3) {

			ElementInfo current_object;

			// LOOKING IN BUFFER
			if (this.listBuffer_Blue.Count > 0) {

				current_object = this.listBuffer_Blue[0];
				this.listBuffer_Blue.RemoveAt (0);

			} else {

				GameObject _new_object = (GameObject.Instantiate (blue_zombie_instance) as GameObject);
				current_object = _new_object.GetComponent<ElementInfo> ();
			}

			current_object.nodeObject = ElementInfo.TypeObject.BLUE_ZOMBIE;

			current_object.gameObject.SetActive(true);

			current_object.anim.Play ("idle", 0, UnityEngine.Random.Range(0f,1f));
			this.listObjectsInWork.Add (current_object);

			// Control
			this.stat_zombie_in_zone++;

			return current_object;
		}

		// WALL
		if (_number == 4) {

			ElementInfo current_object;

			// LOOKING IN BUFFER
			if (this.listBuffer_Wall.Count > 0) {

				current_object = this.listBuffer_Wall[0];
				this.listBuffer_Wall.RemoveAt (0);

			} else {

				GameObject _new_object = (GameObject.Instantiate (wall_instance) as GameObject);
				current_object = _new_object.GetComponent<ElementInfo> ();
			}

			current_object.nodeObject = ElementInfo.TypeObject.WALL;

			current_object.gameObject.SetActive(true);
			// Reads current_level.map, so current_level must already be assigned; the same holds
			// for mirrors below. Walls do not change stat_zombie_in_zone.
			current_object.gameObject.SendMessage("InitSkinElement", this.current_level.map);
				
			this.listObjectsInWork.Add (current_object);

			return current_object;

		}

		// MIRROR
		if (_number == 100 || _number == 101) {

			// 100 - left
			// 101 - right

			ElementInfo current_object;

			// LOOKING IN BUFFER
			if (this.listBuffer_Mirror.Count > 0) {

				current_object = this.listBuffer_Mirror[0];
				this.listBuffer_Mirror.RemoveAt (0);

			} else {

				GameObject _new_object = (GameObject.Instantiate (mirror_instance) as GameObject);
				current_object = _new_object.GetComponent<ElementInfo> ();
			}

			this.listObjectsInWork.Add (current_object);

			current_object.nodeObject = ElementInfo.TypeObject.MIRROR;

			current_object.gameObject.SetActive(true);
			current_object.gameObject.SendMessage("InitSkinElement", this.current_level.map);

			// Both animator flags are set as a pair, so a pooled mirror that faced the other way
			// is switched over.
			if(_number == 100){
				current_object.anim.SetBool ("mirror_right", false);
				current_object.anim.SetBool ("mirror_left", true);
			}else if(_number == 101){
				current_object.anim.SetBool ("mirror_left", false);
				current_object.anim.SetBool ("mirror_right", true);
			}
			return current_object;
		}

		// BOSS
		if (_number >= 45 && _number <= 60 && _level != null) {

			// Bosses are always instantiated fresh from the prefab for Level.skinBoss. The code
			// value itself only selects this branch and later feeds SetBloodNumbers in
			// LoadPazzleToGame.
			ElementInfo current_boss;

			if (_level.skinBoss == Level.SkinsBoss.PUMPKIN) {

				current_boss = (GameObject.Instantiate (boss_pumpkin) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.PUMPKIN_Z) {
				
				current_boss = (GameObject.Instantiate (boss_pumpkin_z) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.DRAKULA_L) {
				
				current_boss = (GameObject.Instantiate (boss_drakula_l) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.GHOST_E) {
				
				current_boss = (GameObject.Instantiate (boss_ghost_e) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.GOLEM) {
				
				current_boss = (GameObject.Instantiate (boss_golem) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.LAMBERJAK) {
				
				current_boss = (GameObject.Instantiate (boss_lamberjak) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.MUMMY) {
				
				current_boss = (GameObject.Instantiate (boss_mummy) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.NEGAR_Z) {
				
				current_boss = (GameObject.Instantiate (boss_negar_z) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.VAMPIRE) {
				
				current_boss = (GameObject.Instantiate (boss_vampire) as GameObject).GetComponent<ElementInfo> ();

			} else if (_level.skinBoss == Level.SkinsBoss.VEDMA) {
				
				current_boss = (GameObject.Instantiate (boss_vedma) as GameObject).GetComponent<ElementInfo> ();

			} else {

				current_boss = (GameObject.Instantiate (boss_pumpkin) as GameObject).GetComponent<ElementInfo> ();
			}

			this.listObjectsInWork.Add (current_boss);

			current_boss.nodeObject = ElementInfo.TypeObject.BOSS;
			current_boss.nodeProperties = ElementInfo.TypeProperies.EXPLOSION;
			current_boss.gameObject.SetActive(true);

			return current_boss;
		}

		// AXE STONE
		if (_number == 201) {

			ElementInfo our_axe;

			our_axe = (GameObject.Instantiate (stone_instance) as GameObject).GetComponent<ElementInfo> ();

			our_axe.nodeObject = ElementInfo.TypeObject.AXE;
			our_axe.gameObject.SetActive(true);

			this.listObjectsInWork.Add (our_axe);

			return our_axe;
		}

		// AXE ICE
		if (_number == 200) {

			ElementInfo our_axe;

			our_axe = (GameObject.Instantiate (axe_instance) as GameObject).GetComponent<ElementInfo> ();

			our_axe.nodeObject = ElementInfo.TypeObject.AXE;
			our_axe.gameObject.SetActive(true);

			this.listObjectsInWork.Add (our_axe);

			return our_axe;
		}

		// ICE BOX
		if (_number == 22) {

			ElementInfo our_box;

			our_box = (GameObject.Instantiate (box_instance) as GameObject).GetComponent<ElementInfo> ();

			our_box.nodeObject = ElementInfo.TypeObject.BOX;
			our_box.gameObject.SetActive(true);

			this.listObjectsInWork.Add (our_box);

			return our_box;
		}

		// INIT ICE OBJECT
		if (_number == 23) {

			ElementInfo current_ice;

			current_ice = (GameObject.Instantiate (ice_instance) as GameObject).GetComponent<ElementInfo> ();

			current_ice.nodeObject = ElementInfo.TypeObject.ICE;
			current_ice.gameObject.SetActive(true);

			this.listObjectsInWork.Add (current_ice);

			return current_ice;
		}

		// INIT JELLY OBSTACLE
		if (_number == 24) {

			ElementInfo current_jelly;

			current_jelly = (GameObject.Instantiate (jelly_instance) as GameObject).GetComponent<ElementInfo> ();

			current_jelly.nodeObject = ElementInfo.TypeObject.JELLY;
			current_jelly.gameObject.SetActive(true);

			this.listObjectsInWork.Add (current_jelly);

			return current_jelly;
		}

		// INIT TUMBLER
		if (_number >=30 && _number <= 33) {

			ElementInfo current_tumber;

			// All tumbler variants share one prefab. Code 30 keeps the default rotation with
			// isRightOrentation false, and 31 rotates -90° with isRightOrentation true and fires
			// blue_tumbler_emit. Code 32 keeps the rotation with isRightOrentation true, and 33
			// rotates -90° with isRightOrentation false.
			current_tumber = (GameObject.Instantiate (tumbler_instance) as GameObject).GetComponent<ElementInfo> ();
			current_tumber.gameObject.SetActive(true);
			current_tumber.isRightOrentation = false;

			// TUMBLER BLUE
			if (_number == 31) {

				current_tumber.gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, -90f));
				current_tumber.isRightOrentation = true;
				current_tumber.anim.SetTrigger ("blue_tumbler_emit");

			} else if (_number == 32) {
				
				// TUMBLER RED
				current_tumber.isRightOrentation = true;

			} else if (_number == 33) {
				
				// TUMBLER BLUE VERT
				current_tumber.gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, -90f));

			}

			current_tumber.nodeObject = ElementInfo.TypeObject.TUMBLER;

			this.listObjectsInWork.Add (current_tumber);

			return current_tumber;

		}

		return null;
	}

	public void DestroyInstanceObject(ElementInfo _elementDestroy){

		// The activeSelf check keeps an element that is already pooled from being added to its
		// pool twice. Removal from listObjectsInWork happens in every case, even for null or
		// inactive input.
		if (_elementDestroy != null && _elementDestroy.gameObject.activeSelf) {

			if (_elementDestroy.nodeObject == ElementInfo.TypeObject.RED_ZOMBIE) {

				// Pooled objects are parked off screen at x = -10 as well as deactivated.
				_elementDestroy.transform.position = new Vector3 (-10, 0, 0);
				_elementDestroy.gameObject.SetActive (false);
				this.listBuffer_Red.Add (_elementDestroy);

				// Control
				this.stat_zombie_in_zone--;

			} else if (_elementDestroy.nodeObject == ElementInfo.TypeObject.YELLOW_ZOMBIE) {

				_elementDestroy.transform.position = new Vector3 (-10, 1, 0);
				_elementDestroy.gameObject.SetActive (false);
				this.listBuffer_Yellow.Add (_elementDestroy);

				// Control
				this.stat_zombie_in_zone--;

			} else if (_elementDestroy.nodeObject == ElementInfo.TypeObject.GREEN_ZOMBIE) {

				_elementDestroy.transform.position = new Vector3 (-10, 2, 0);
				_elementDestroy.gameObject.SetActive (false);
				this.listBuffer_Green.Add (_elementDestroy);

				// Control
				this.stat_zombie_in_zone--;

			} else if (_elementDestroy.nodeObject == ElementInfo.TypeObject.BLUE_ZOMBIE) {

				_elementDestroy.transform.position = new Vector3 (-10, 3, 0);
				_elementDestroy.gameObject.SetActive (false);
				this.listBuffer_Blue.Add (_elementDestroy);

				// Control
				this.stat_zombie_in_zone--;

			} else if(_elementDestroy.nodeObject == ElementInfo.TypeObject.WALL) {
				_elementDestroy.transform.position = new Vector3 (-10, 3, 0);
				_elementDestroy.gameObject.SetActive (false);
				this.listBuffer_Wall.Add (_elementDestroy);

			} else if (_elementDestroy.nodeObject == ElementInfo.TypeObject.MIRROR) {

				_elementDestroy.transform.position = new Vector3 (-10, 4, 0);
				_elementDestroy.gameObject.SetActive (false);
				this.listBuffer_Mirror.Add (_elementDestroy);
			} else if (_elementDestroy.nodeObject == ElementInfo.TypeObject.BOSS ||
				_elementDestroy.nodeObject == ElementInfo.TypeObject.AXE ||
				_elementDestroy.nodeObject == ElementInfo.TypeObject.BOX ||
				_elementDestroy.nodeObject == ElementInfo.TypeObject.ICE ||
				_elementDestroy.nodeObject == ElementInfo.TypeObject.JELLY ||
				_elementDestroy.nodeObject == ElementInfo.TypeObject.TUMBLER) {

				// Справл, есть боссы для единовременного юзанья и поэтому их не во что запихнуть
				GameObject.Destroy (_elementDestroy.gameObject);
			}
		}

		this.listObjectsInWork.Remove (_elementDestroy);
	}

	/// <summary>
	/// Loads the pazzle to game.
	/// </summary>
	/// <returns><c>true</c>, if pazzle to game was loaded, <c>false</c> otherwise.</returns>
	/// <param name="_level">Level.</param>
	/// <param name="_subId">Sub identifier.</param>
	public bool LoadPazzleToGame(Level _level, int _subId){

		// zIndex = -1
		GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = -1;

		// Loads one sub-level: it reports the load, sets touches and background, and records the
		// level state. It then walks the zone string and creates one element per cell entry.
		ZBAnalitics.GetInstance ().SetLoadLevel (_level.id_level, _subId);

		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Bottom_Panel_GUI.SetLevel (_level.id_level);

		// Let's do with zone...
		string line_zone = _level.GetZone (_subId);
		string[] seperators = { ":" };
		// Zone string format as parsed below: cells are separated by ':', and each cell is
		// 'x+y+code' or 'x+y+code+name+a+b', where a and b are floats passed to StartActionBoss.
		// For example, '2+3+1' puts a yellow zombie at column 2, row 3.
		string[] cell_zones =  line_zone.Split (seperators, StringSplitOptions.RemoveEmptyEntries); // zone

		SetUserClickOnLevel (_level.GetTouchesAtZone (_subId));

		SetMapLevel (_level.map);

		isBoss = _level.isBoss;
		current_level = _level;
		current_sub_id = _subId;

		stat_bullet_in_zone = 0;
		stat_zombie_in_zone = 0;

		// Puzzle mode switches off the survival touch and score rewards in ChangeZombie.
		isRandomLevel = false;

		if (isBoss) {
			SoundsController.GetInstance ().PlayCycle (SoundsController.Track.BossBack);
		} else {
			SoundsController.GetInstance ().PlayCycle (SoundsController.Track.GameBack);
		}

		// PORTAL BOSS
		float find_x = 0;
		float find_y = 0;
		Vector2 portal_find = Vector2.zero;
		bool isPortalFind = false;

		// mapNodes is not cleared here, so only the cells listed in the zone string are
		// overwritten.
		for (int i = 0; i < cell_zones.Length; i++) {

			// The separator array is reused for the inner split; the outer split has already run,
			// so changing it to '+' does not affect cell_zones.
			seperators [0] = "+";
			string[] params_zone =  cell_zones [i].Split (seperators, StringSplitOptions.RemoveEmptyEntries);

			// Coordinats
			int current_x = int.Parse (params_zone [0]);
			int current_y = int.Parse (params_zone [1]);

			// Generation NODE for zombie
			Node current_node = new Node ();

			// From 0 to 3: from red zombie to blue zombie with high health
			current_node.countForExplosion = int.Parse (params_zone [2]);

			// Init object
			ElementInfo current_instance = GetInstanceObject (current_node.countForExplosion, _level);

			// An unrecognised code yields no element, but the node is still stored at its cell
			// below, with its xPos and yPos left unset.
			if (current_instance != null) {

				//MAP
				current_node.elementInfo = current_instance;
				current_node.elementInfo.transform.position = new Vector3 (current_x * xOffset + xPos, current_y * yOffset + yPos, 0);
				current_node.elementInfo.gameObject.SetActive (true);
				current_node.elementInfo.nodeClass = current_node;

				current_node.xPos = current_x;
				current_node.yPos = current_y;

				// Boss entries with six fields carry an action name and two parameters, and
				// entries with three fields carry none. Health given to SetBloodNumbers is the
				// code minus 40, so code 47 gives 7.
				if (current_instance.nodeObject == ElementInfo.TypeObject.BOSS) {

					if (params_zone.Length == 6) {

						current_instance.nameBoss = params_zone [3];

						if (params_zone [3] == "port") {

							// A boss-coded entry named 'port' is a portal: its object is destroyed
							// at once and only its position and parameters are kept. If the boss
							// came earlier in the string, the boss is started with the portal now;
							// otherwise the values wait for a later boss entry.
							isPortalFind = true;
							
							// INIT PORTAL
							DestroyInstanceObject (current_instance);

							// if boss is find before - start actions
							if (current_Boss != null) {

								// InitBoss runs before posIsPort and StartActionBoss, the same
								// order used for a boss parsed after the portal.
								ActionOnBoss boss_action = current_Boss.GetComponent<ActionOnBoss> ();
								boss_action.InitBoss ();
								boss_action.posIsPort = new Vector2 (current_x, current_y);
								boss_action.StartActionBoss (params_zone [3], float.Parse (params_zone [4]), float.Parse (params_zone [5]));
								// Here current_node is the portal's node, so the earlier boss's
								// health is set from the portal entry's code minus 40.
								boss_action.SetBloodNumbers (current_node.countForExplosion - 40);

							} else {

								// prepare to boss
								portal_find = new Vector2 (current_x, current_y);
								find_x = float.Parse (params_zone [4]);
								find_y = float.Parse (params_zone [5]);
							}

							// Skipping the rest leaves the portal cell out of mapNodes and keeps
							// current_Boss pointing at the real boss.
							continue;
						}

						ActionOnBoss boss_typeAction = current_instance.GetComponent<ActionOnBoss> ();
						boss_typeAction.InitBoss ();
						boss_typeAction.StartActionBoss (params_zone [3], float.Parse (params_zone [4]), float.Parse (params_zone [5]));
						boss_typeAction.SetBloodNumbers (current_node.countForExplosion - 40);

						// A portal parsed earlier is attached only after the boss's own action has
						// started.
						if (isPortalFind) {
							print (current_x + " " + current_y);
							boss_typeAction.posIsPort = portal_find;
							boss_typeAction.StartActionBoss ("port", find_x, find_y);
						}
					} else if (params_zone.Length == 3) {

						ActionOnBoss boss_typeAction = current_instance.GetComponent<ActionOnBoss> ();
						boss_typeAction.InitBoss ();
						boss_typeAction.SetBloodNumbers (current_node.countForExplosion - 40);

						if (isPortalFind) {
							boss_typeAction.posIsPort = portal_find;
							boss_typeAction.StartActionBoss ("port", find_x, find_y);
						}
				}
					// Assigned for every boss entry, so with several bosses the last one parsed is
					// kept.
					current_Boss = current_node.elementInfo;
				}
			}

			// Nodes are stored by [column, row]; a coordinate outside 0 to 4 or 0 to 6 throws an
			// IndexOutOfRangeException here.
			mapNodes [current_x, current_y] = current_node;
		}

		// Returns true whenever parsing finishes; malformed fields throw from int.Parse or
		// float.Parse instead of returning false.
		return true;
	}

	/// <summary>
	/// Loads the arcada to game.
	/// </summary>
	/// <returns><c>true</c>, if arcada to game was loaded, <c>false</c> otherwise.</returns>
	/// <param name="_level">Level.</param>
	public bool LoadArcadaToGame(RandomLevel _level){

		// zIndex = -1
		GeneratorLevel.s_GeneratorLevel.bacground_level_renderer.sortingOrder = -1;
		// Builds a survival zone from RandomLevel.zonaRules, whose ':'-separated fields 1 to 4
		// give red, yellow, green and blue zombie counts; cells are chosen at random.
		ZBAnalitics.GetInstance ().SetLoadArcada (GeneratorLevel.s_GeneratorLevel.current_zone_id);

		GUIManager.s_GUIManager.mc_LevelGUI.mc_Level_Bottom_Panel_GUI.SetLevel (GeneratorLevel.s_GeneratorLevel.current_zone_id);

		// Let's do with zone...
		string[] seperators = { ":" };
		string[] params_zone =  _level.zonaRules.Split (seperators, StringSplitOptions.RemoveEmptyEntries); // zone

		// Keeps the touches already held in stat_click_user and only redraws them.
		SetUserClickOnLevel (this.stat_click_user);

		SetMapLevel (_level.map);

		this.current_RandomLevel = _level;

		stat_bullet_in_zone = 0;
		stat_zombie_in_zone = 0;

		isRandomLevel = true;
		isBoss = false;

		// Every cell is emptied first because the random placement below treats a null node as a
		// free cell.
		for(int j = 0; j < this.cnt_rows; j++)
		{
			for(int i = 0; i < this.cnt_columns; i++)
			{
				this.mapNodes[i, j] = null;
			}
		}

		// Нулевой элемент (LEADER) игнорируем, он не нужен

		// Type Zombie & count
		int format_enum = 0;
		int count_cnt = 0;

		// +
		// 0 = RED zombie
		int z_red = int.Parse (params_zone [1]);

		// *
		// 1 = yellow zombie
		int z_yellow = int.Parse (params_zone [2]);

		// /
		// 2 = green zombie
		int z_green = int.Parse (params_zone [3]);

		// -
		// 3 = blue zombie
		int z_blue = int.Parse (params_zone [4]);

		// A total above 35 cannot fit the grid, so loading stops with false after the background,
		// counters and cleared map have already been set.
		if (z_red + z_yellow + z_green + z_blue > GeneratorLevel.cnt_max_objects) {
			print ("level crash, count zombie > 35, level " + GeneratorLevel.s_GeneratorLevel.current_zone_id);
			return false;
		}

		//	Alroyreydy randomed so we not needed need ranoming type zombie
		for (int i = 0; i <=  z_red + z_yellow + z_green + z_blue; i++) {

			// Index i walks the combined count, choosing the type by band with blue first. The
			// value i == z_blue fits no band and is skipped by continue, which the inclusive loop
			// bound offsets. With blue 2, green 1, yellow 1 and red 1: i = 0 and 1 give blue, 2 is
			// skipped, 3 gives green, 4 yellow and 5 red, matching the requested counts.
			if (i < z_blue) {

				format_enum = 3;

			} else if (i > z_blue && i <= z_blue + z_green) {

				format_enum = 2;

			} else if (i > z_blue + z_green && i <= z_blue + z_green + z_yellow) {

				format_enum = 1;

			} else if (i > z_blue + z_green + z_yellow && i <= z_blue + z_green + z_yellow  + z_red) {

				format_enum = 0;

			} else if (i > z_blue + z_green + z_yellow + z_red) {

				break;
			} else {
				continue;
			}

			// Generation NODE for zombie
			Node current_node = new Node ();

			// Random cells are drawn until an empty one turns up. count_cnt rises only on a
			// placement, and since at most 35 zombies pass the check above, a free cell always
			// remains.
			while (count_cnt <= GeneratorLevel.cnt_max_objects) {
				int current_x = UnityEngine.Random.Range (0, this.cnt_columns);
				int current_y = UnityEngine.Random.Range (0, this.cnt_rows);
				if (this.mapNodes [current_x, current_y] == null) {
					// From 0 to 3: from red zombie to blue zombie with high health
					current_node.countForExplosion = format_enum;
					ElementInfo current_instance = GetInstanceObject (current_node.countForExplosion);
					if (current_instance != null) {
						current_node.elementInfo = current_instance;
						current_node.elementInfo.transform.position = new Vector3 (current_x * xOffset + xPos, current_y * yOffset + yPos, 0);
						current_node.elementInfo.gameObject.SetActive (true);
						current_node.elementInfo.nodeClass = current_node;
					}
					current_node.xPos = current_x;
					current_node.yPos = current_y;
					this.mapNodes [current_x, current_y] = current_node;
					count_cnt++;
					break;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Clears the zone.
	/// </summary>
	public void ClearZone(){

		// The boss's two train objects are hidden before the reference is dropped; the boss object
		// itself is destroyed with the other in-work objects below.
		if (current_Boss != null) {

			current_Boss.GetComponent<ActionOnBoss> ().first_train.gameObject.SetActive( false);
			current_Boss.GetComponent<ActionOnBoss> ().second_train.gameObject.SetActive(false);
		}

		current_Boss = null;

		// Each DestroyInstanceObject call removes the first entry from listObjectsInWork, so the
		// list shrinks until it is empty. Bullets are drained the same way through
		// DestroyInstanceBullet.
		while (this.listObjectsInWork.Count > 0) {

			ElementInfo current_element = this.listObjectsInWork [0];

			this.DestroyInstanceObject (current_element);
		}

		while (this.listBulletInWork.Count > 0) {

			MoveBullet current_element =  this.listBulletInWork [0];

			this.DestroyInstanceBullet (current_element.gameObject);
		}
	}

	/// <summary>
	/// Clears the object from work. Important for optimization.
	/// </summary>
	/// <param name="_element">Element.</param>
	public void ClearObjectFromWorks(ElementInfo _element){
		// Drops an element from tracking without pooling or destroying it, so ClearZone will no
		// longer touch it.
		this.listObjectsInWork.Remove (_element);
	}

	/// <summary>
	/// Moves to pos.
	/// </summary>
	/// <param name="_moveCandidate">Move candidate.</param>
	/// <param name="_xPos">X position.</param>
	/// <param name="_yPos">Y position.</param>
	public void MoveTo(ElementInfo _moveCandidate, int _xPos, int _yPos){
		// Snaps an element to a grid cell with the same mapping used at placement, keeping its z.
		_moveCandidate.transform.position = new Vector3(xPos + xOffset*_xPos, yPos + yOffset*_yPos, _moveCandidate.transform.position.z);
	}

	/// <summary>
	/// Gets the position move to.
	/// </summary>
	/// <returns>The move position</returns>
	/// <param name="_moveCandidate">Move candidate.</param>
	/// <param name="_xPos">X position.</param>
	/// <param name="_yPos">Y position.</param>
	public Vector3 GetMoveToPos(ElementInfo _moveCandidate, int _xPos, int _yPos){
		// Same position as MoveTo, but returned instead of applied.
		return new Vector3(xPos + xOffset*_xPos, yPos + yOffset*_yPos, _moveCandidate.transform.position.z);
	}

	/// <summary>
	/// Zombies the is in work.
	/// </summary>
	/// <returns>The is in work.</returns>
	public List<ElementInfo> GetListInWork(){
		// Returns the live list itself, not a copy, so a caller's changes affect what ClearZone
		// later clears.
		return this.listObjectsInWork;
	}

	/// <summary>
	/// Sets the map level.
	/// </summary>
	/// <param name="name_map">Name map.</param>
	public void SetMapLevel(string name_map){
		// Names must match exactly; an unknown name leaves the previous background sprite in
		// place.
		if (name_map == "pumpkin_map")
			this.bacground_level_renderer.sprite = bg_pumpkin;
		else if (name_map == "forest_map")
			this.bacground_level_renderer.sprite = bg_forest;
		else if (name_map == "mummy_map")
			this.bacground_level_renderer.sprite = bg_mummy;
		else if (name_map == "vapire_map")
			this.bacground_level_renderer.sprite = bg_vampire;
		else if (name_map == "zombie_map")
			this.bacground_level_renderer.sprite = bg_zombie;
		
	}
}
