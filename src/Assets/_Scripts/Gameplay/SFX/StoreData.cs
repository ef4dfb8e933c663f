/*
 * Keeps an inspector-filled list of PriceData records on a singleton and finds a record by either
 * of two id strings using a linear scan.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable, so Unity can show and save these records inside listPriceDates.
/// </summary>
[System.Serializable]
public class PriceData{
	public string s_id;
	public string billing_id;
	public int price_pack;
	public int price_price;
	public int sale_count;
}

public class StoreData : MonoBehaviour {

	public static StoreData instance;
	public List<PriceData> listPriceDates = new List<PriceData>();

	#region instance
	public static StoreData GetInstance(){
		return instance;
	}
	
	void Awake(){
		instance = this;
	}
	#endregion

	/// <summary>
	/// Returns the first record whose s_id matches, so with duplicates the earlier list entry wins.
	/// It returns null when nothing matches or the list is empty.
	/// </summary>
	public PriceData GetPriceDataAt_sID(string _s_id){
		foreach (PriceData element in listPriceDates) {
			if(element.s_id == _s_id){
				return element;
			}
		}
		return null;
	}

	/// <summary>
	/// Same first-match rule, comparing billing_id.
	/// </summary>
	public PriceData GetPriceDataAt_billingID(string _billing_id){
		foreach (PriceData element in listPriceDates) {
			if(element.billing_id == _billing_id){
				return element;
			}
		}
		return null;
	}
}
