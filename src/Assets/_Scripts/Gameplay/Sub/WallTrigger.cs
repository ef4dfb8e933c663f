/*
 * Sends every object that enters this 2D trigger to DestroyInstanceBullet on the GeneratorLevel of
 * the object tagged GameCore.
 */
using UnityEngine;

public class WallTrigger : MonoBehaviour {

	private GeneratorLevel mc_GeneratorLevel;

	void Awake () {

		// The lookup happens once in Awake; a missing GameCore-tagged object makes this line
		// throw.
		mc_GeneratorLevel = GameObject.FindGameObjectWithTag("GameCore").GetComponent<GeneratorLevel>();	
	}


	void OnTriggerEnter2D(Collider2D other) {
		
		mc_GeneratorLevel.DestroyInstanceBullet(other.gameObject);
	}
}
