/*
 * Holds the per-element data for a board piece: its object kind and property, its Node, its
 * animators and animation state names, its facing, a hit counter starting at 2, and a cooldown
 * timer.
 */
using UnityEngine;

public class ElementInfo : MonoBehaviour {
	
	public enum TypeObject {
		RED_ZOMBIE,
		YELLOW_ZOMBIE,
		GREEN_ZOMBIE,
        BLUE_ZOMBIE,
		WALL,
		MIRROR,
		BOSS,
        AXE,
        BOX,
        ICE,
        JELLY,
        TUMBLER
	}
	
	public enum TypeProperies {
		EXPLOSION,
		ABSORB,
		SKIP,
		REFLECT
	}
	
	[HideInInspector] public Node nodeClass;       

	public Animator anim;
	public Animator parent_anim;
	
	[HideInInspector] public TypeObject nodeObject;
	
	[HideInInspector] public TypeProperies nodeProperties;
	
	[HideInInspector] public string nameBoss;
	
	public string IdleName_anim                    = string.Empty;
	public string EyesName_anim                    = string.Empty;
	public string ChangeName_anim                  = string.Empty;
	
	[HideInInspector] public bool isExplosionProcess;
	[HideInInspector] public bool isRightOrentation                   = true;
	[HideInInspector] public int count_to_crash                       = 2;
	
	[HideInInspector] public float timeCoolDown                       = 0.0f;
	
	void Update()
	{
		// The timer only counts up here, by the time each frame took, with no cap.
		timeCoolDown+=Time.deltaTime;
	}
}
