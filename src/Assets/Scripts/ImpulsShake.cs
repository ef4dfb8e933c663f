/*
 * Shakes this object for 0.1 s on each EmitShake call by adding a random offset to x and y every
 * frame. When shakes overlap, they share a counter, so only the first one records the rest
 * position and only the last one restores it.
 */
using UnityEngine;
using System.Collections;

public class ImpulsShake : MonoBehaviour {

	float elapsed = 0.0f;
	float duration  = 1f;
	float magnitude = 0.1f;
	int shakes = 0;
	Vector3 originalCamPos;
	
	public void EmitShake()
	{
		StartCoroutine (Shake());
	}

	IEnumerator Shake() {

		
		elapsed  = 0.0f;
		duration = 0.1f;
		magnitude = 0.1f;
		if (shakes++ == 0) originalCamPos = transform.position;


		
		while (elapsed < duration) {
			
			elapsed += Time.deltaTime;          
			
			float percentComplete = elapsed / duration;         
			// damper stays at 1 for the first 75% of the shake, then falls in a straight line to
			// 0. For example, at percentComplete 0.9 the term is 4*0.9-3 = 0.6, so damper is 0.4.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			float y = Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z); 
			yield return null;

		}

		if (--shakes == 0) transform.position = originalCamPos;
	}



}
