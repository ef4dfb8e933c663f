/*
 * Animates a short-lived sprite: it scales the sprite by curveAnim over elapsed time and moves it
 * up and to the right, then only up after 0.15 s. From 0.5 s on it fades the sprite out, and at 3
 * s it destroys the object.
 */
using UnityEngine;

public class HpUpMove : MonoBehaviour {

    private Transform tr;
    private float timeAtDestroy = 0;
    private SpriteRenderer SR;
    public AnimationCurve curveAnim;
	// Use this for initialization
	void Awake () {
		tr     = GetComponent<Transform>();
		SR     = GetComponent<SpriteRenderer>();
	}
	float right_delta = 1;
	// Update is called once per frame
	void Update () {
		if (tr != null) 
		{
			timeAtDestroy += Time.deltaTime;
			float _count_anim = curveAnim.Evaluate(timeAtDestroy); 
			tr.localScale = new Vector3(_count_anim,_count_anim,_count_anim);

			if(timeAtDestroy > 0.15f)
			   right_delta = 0;

			if (timeAtDestroy > 0.5f) 
			{
				// Alpha drops by 2 per second, so a fully opaque sprite is gone about 0.5 s after
				// fading starts, at roughly 1.0 s.
				SR.color = new Color(SR.color.r, SR.color.g, SR.color.b, SR.color.a - Time.deltaTime * 2f);
			}
			if (timeAtDestroy > 3) 
			{
				Destroy (this.gameObject);
			}

			tr.position += new Vector3(right_delta,1,0) * Time.deltaTime * 2f;
		}
	}
}
