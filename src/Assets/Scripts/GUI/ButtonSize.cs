/*
 * Shrinks a UI button to minSize scale while it is pressed and restores the scale read in Awake on
 * release. It can also make touches on mostly transparent pixels miss the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonSize : MonoBehaviour,IPointerUpHandler,IPointerDownHandler
	{
	
		
		private RectTransform rTransform;
		private Image imageButton;
		public float minSize = 0.9f;
		private float normSize = 1.0f;

		public bool eventAlphaThreshold            = true;


		public bool PlaySound                      = true;
		
		void Awake () {
            rTransform = GetComponent<RectTransform>();
            imageButton = GetComponent<Image>();
            // Only the x scale is read, and it is then applied to all three axes on release.
            normSize = rTransform.localScale.x;
		}

        void Start()
        {
            // Touches on pixels with alpha below 0.5 then miss the button; the sprite must be
            // readable for this check.
            if (eventAlphaThreshold) imageButton.eventAlphaThreshold = 0.5F;
        }
		
		public void OnPointerUp(PointerEventData eventData){
                rTransform.localScale = new Vector3(normSize,normSize,normSize);
        }
		
		public void OnPointerDown(PointerEventData eventData){
                rTransform.localScale = new Vector3(minSize,minSize,minSize);
            
        }
}
