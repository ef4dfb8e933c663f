/*
 * Parses one line of the random-zones text, header^map^rules, where the header starts with
 * lvl<start>-<end>. For example, lvl10-20 gives the range 10 to 20.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RandomLevel
{
	public string map = string.Empty;
	public int startRangeLevel;
	public int finishRangeLevel;
	public string zonaRules = string.Empty;

	public void SetZone(string _nZone)
	{
		string[] splStr = _nZone.Split(new string[] {"^"}, System.StringSplitOptions.RemoveEmptyEntries);
		
		if (splStr.Length == 3) {			
			string headMap = splStr [0];
			map = splStr [1];
			
			
			string[] splHead = headMap.Split(new string[] {"_"}, System.StringSplitOptions.RemoveEmptyEntries);
			if (splHead.Length > 0 && splHead [0].Contains ("lvl")) 
			{
				string[] splRange = splHead [0].Replace ("lvl", string.Empty).Split (new string[] { "-" }, System.StringSplitOptions.RemoveEmptyEntries);
				if (splRange.Length == 2) 
				{
					startRangeLevel  = int.Parse (splRange [0]);
					finishRangeLevel = int.Parse (splRange [1]);

					// zonaRules stays empty unless the range parses, and LevelManager drops lines
					// where it is empty. int.Parse above throws on bounds that are not numbers.
					zonaRules = splStr [2];
				}
			}
		}
	}
}
