/*
 * Moves a box smoothly toward targetPos each frame while isMove is set, and fades its sprite to
 * transparent when isOutRange is also set. On arrival it snaps into place and, if out of range,
 * asks GeneratorLevel to destroy the box's ElementInfo.
 */
using UnityEngine;

public class BoxSmoothMove : MonoBehaviour {
	[HideInInspector] public bool isMove;
	[HideInInspector] public bool isOutRange;
	[HideInInspector] public Vector3 targetPos;
    public SpriteRenderer box_renderer;
    private Color defoultSpriteColor;
    private Color spriteColorAlpha;
	void Start () {
        defoultSpriteColor = box_renderer.color;
        spriteColorAlpha = new Color(defoultSpriteColor.r, defoultSpriteColor.g, defoultSpriteColor.b, 0.0f); 
        // Starting at the current position means the box stays where it is until other code sets a
        // new targetPos.
        targetPos = transform.position;
	}
	void Update () {
        if (isMove)
        {
            // A factor of 0.1 covers 10% of the remaining gap each frame, so the box never lands
            // exactly; the 0.01 distance check below ends the move.
            transform.position = Vector3.Lerp(transform.position, targetPos, 0.1f);
            if (isOutRange)
            {
                box_renderer.color = Color.Lerp(box_renderer.color,spriteColorAlpha,0.1f);
            }

            if (Vector3.Distance(transform.position, targetPos)<0.01f)
            {
                transform.position = targetPos;
                isMove = false;

                if (isOutRange)
                {
                    GeneratorLevel.s_GeneratorLevel.DestroyInstanceObject(GetComponent<ElementInfo>());
                }
            }
        }
	}
}
