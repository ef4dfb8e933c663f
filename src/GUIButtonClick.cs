/*
 * Makes a collider behave as a button. Pressing shrinks it to minSize. Releasing restores the
 * scale read in Start, plays a click sound and sends MethodName to ResiverObject through
 * SendMessage, passing Parametr only when it is non-empty. Update clears isBottonDown 0.2 s after
 * a send, so further releases inside that window still play the sound but send nothing.
 */
using UnityEngine;

public class GUIButtonClick : MonoBehaviour {
	
	public GameObject ResiverObject;
	public string MethodName;
	public string Parametr;
	/// <summary>
	/// When true, the press and release work even while GUI_Manager has open windows or isLock set.
	/// </summary>
	public bool ignoreLock;
	
	private float buttonTimerReturn = 0.0f;
	
	private Transform tr;
	private bool isBottonDown = false;

	public float minSize = 0.9f;
	private float normSize = 1f;
	
	void Start ()
	{
		tr = transform;
		// Only the x scale is read; the release sets all three axes to this value.
		normSize = tr.localScale.x;

	}
	
	void Update ()
	{
		if( isBottonDown )
		{
			buttonTimerReturn += Time.deltaTime;
			
			if( buttonTimerReturn >= 0.2f )
			{
				buttonTimerReturn = 0;
				isBottonDown = false;
			}
		}
	}
	
	void OnMouseDown () 
	{

		if( ResiverObject == null || string.IsNullOrEmpty( MethodName ) )
		{
			Debug.Log( "Resive Object or name method invalide" );
			return;
		}
		
		if( !ignoreLock )
		{
			if( GUI_Manager.GetInstance().listWondowsOpen.Count > 0 || GUI_Manager.GetInstance().isLock ) return;
		}

		tr.localScale = new Vector3( minSize, minSize, minSize );
	}

	void OnMouseUp()
	{
		// The release repeats the press checks on its own, so it acts even if no accepted press
		// came before it.
		if( ResiverObject == null || string.IsNullOrEmpty( MethodName ) )
		{
			Debug.Log( "Resive Object or name method invalide" );
			return;
		}
		
		if( !ignoreLock )
		{
			if( GUI_Manager.GetInstance().listWondowsOpen.Count > 0 || GUI_Manager.GetInstance().isLock ) return;
		}

		tr.localScale = new Vector3( normSize, normSize, normSize );

		SoundsController.GetInstance().PlaySingle( SoundsController.Track.InterfaceClick );
		
		// The send happens once, then stays blocked until Update has counted 0.2 s, e.g. two
		// releases 0.1 s apart give one message.
		if( !isBottonDown )
		{
            this.isBottonDown = true;

            if (string.IsNullOrEmpty(this.Parametr))
            {
                this.ResiverObject.SendMessage(this.MethodName);
            }
            else
            {
                this.ResiverObject.SendMessage(this.MethodName, this.Parametr);
            }
		}
	}
}
