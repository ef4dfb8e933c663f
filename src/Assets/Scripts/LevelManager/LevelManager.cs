/*
 * Loads level definitions from two text resources in Start and returns them by level number. Each
 * ZonesSave line with an id already seen is merged into the existing Level. Lines whose id parses
 * to 0 or less are dropped. Only ZonesRandomSave lines with a parsed range are kept. Lookups made
 * before Start has run find nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class LevelManager : MonoBehaviour {

	public static LevelManager s_LevelManager;
	
	Dictionary<int,Level> mapLevels = new Dictionary<int, Level>();
	List<RandomLevel>     listRandomLevels = new List<RandomLevel>();
	
	void Awake()
	{
		s_LevelManager = this;



	}
	
	void Start () 
	{
	

		TextAsset txtFile = Resources.Load("ZonesSave") as TextAsset;
		// Lines are split on "\r\n" only; with bare "\n" line breaks, the whole file would be
		// parsed as a single line.
		string[] splZones = txtFile.text.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < splZones.Length; i++) {
			Level nLvl = new Level();
			// When the id is already present, this new Level is thrown away and the line is parsed
			// again into the stored Level.
			int id = nLvl.SetZone(splZones[i]);
			if(id > 0 && mapLevels.ContainsKey(id))
			{
				 mapLevels[id].SetZone(splZones[i]);
			}
			else if(id >0)
			{
				 mapLevels[id] = nLvl;
			}
				
		}

		//random world
		 
		txtFile = Resources.Load("ZonesRandomSave") as TextAsset;	
		splZones = txtFile.text.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);		
		for (int i = 0; i < splZones.Length; i++) {

		     RandomLevel rndLvl = new RandomLevel();
			rndLvl.SetZone(splZones[i]);

			if(rndLvl.zonaRules != string.Empty)
				listRandomLevels.Add(rndLvl);
		}

	}

	public Level GetLevel(int _id_level)
	{
		if (mapLevels.ContainsKey (_id_level))
			return mapLevels [_id_level];
		return null;
	}

	/// <summary>
	/// Range bounds are inclusive and the first matching range in file order wins. Example: with
	/// ranges 1-10 then 5-20, level 7 returns the 1-10 entry. Returns null when no range matches.
	/// </summary>
	public RandomLevel GetRandomLevel(int _id_level)
	{
		foreach (RandomLevel rnd in listRandomLevels) 
		{
			if(rnd.startRangeLevel <= _id_level && rnd.finishRangeLevel >= _id_level)
				return rnd;
		}
		return null;
	}
}
