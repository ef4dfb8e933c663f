/*
 * Jitters the main camera around its rest position with random offsets each frame, either as a
 * long shake that StopShake winds down or as a 0.1 s impulse. Both coroutines share the shakes
 * counter and originalCamPos: the first shake to start records the rest position, and the last one
 * to finish restores it.
 */
using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour {

	public static ShakeCamera instance;
	private float duration = 10.0f;
	private float magnitude = 0.1f;
	private float elapsed = 0.0f;
	private int shakes = 0;
	private Vector3 originalCamPos;

	#region instance
	public static ShakeCamera GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}
	#endregion


	public void  EmitShake(){
		StartCoroutine (Shake ());
	}

	public void EmitShakeImpuls(){
		StartCoroutine (ShakeImpulsLeft ());
	}

	public void StopShake(){
		// Moves the end time to half a second from now. At elapsed 2 s, duration becomes 2.5, so
		// percentComplete jumps to 0.8 and the amplitude fades from 0.8 to 0.
		duration = elapsed + 0.5f;
	}

	IEnumerator Shake() {
		// These fields are shared, so starting another long shake restarts the timer that every
		// running long shake reads.
		elapsed = 0.0f;
		duration = 10.0f;
		magnitude = 0.05f;
		// Post-increment means only the shake that finds the counter at zero captures the
		// position, so no shake records an already offset camera.
		if (shakes++ == 0) originalCamPos = Camera.main.transform.position;
		float damper = 0.0f;
		float x = 0.0f;
		float y = 0.0f;
		while (elapsed < duration) {
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;			
			// The damper stays at 1 for the first 75% of the duration, then falls linearly: at
			// 90%, 4*0.9-3 = 0.6, giving 0.4 of the magnitude.
			damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map noise to [-1, 1]
			x = Random.value * 2.0f - 1.0f;
			y = Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
			
			yield return null;
		}
		
		if (--shakes == 0) Camera.main.transform.position = originalCamPos;
	}

	IEnumerator ShakeImpulsLeft() {
		// These locals shadow the fields, so StopShake does not change this impulse's timing.
		float elapsed = 0.0f;
		float duration = 0.1f;
		float magnitude = 0.1f;
		if (shakes++ == 0) originalCamPos = Camera.main.transform.position;
		float damper = 0.0f;
		float x = 0.0f;
		float y = 0.0f;
		while (elapsed < duration) {
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;			
			damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map noise to [-1, 1]
			x = Random.value * 2.0f - 1.0f;
			y = Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
			
			yield return null;
		}
		
		if (--shakes == 0) Camera.main.transform.position = originalCamPos;
	}


}
