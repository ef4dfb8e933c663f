using UnityEngine;


/// <summary>
/// Holds one sub-zone of a level: its number, its touch count and its map text.
/// </summary>
public class SubLevel
{


	public int sub_num_id;
	public int touch_num;
	public string map;



	public SubLevel(int _sub_id,int _touches,string _map)
	{
		sub_num_id = _sub_id;
		touch_num = _touches;
		map = _map;

	}

	
};
