/*
 * On Awake, copies the inspector's sorting order and layer name onto this object's Renderer, which
 * must exist.
 */
using UnityEngine;

public class SortLayerText : MonoBehaviour {

	public int sortingOrder;
	public string sortingLayerName = string.Empty;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake (){
		
		GetComponent<Renderer>().sortingOrder = sortingOrder;
		GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
}
