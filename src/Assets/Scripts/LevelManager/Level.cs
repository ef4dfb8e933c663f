/*
 * Parses lines of the zones text into one level: its id, touch count, map and sub-zones keyed by
 * number, plus a boss skin when the header marks a boss. LevelManager calls SetZone again on the
 * same Level for each line with the same id, so boss sub-zones add up over several lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Level
{
	public enum SkinsBoss {NON,PUMPKIN,PUMPKIN_Z,GHOST_E,DRAKULA_L,MUMMY,VAMPIRE,NEGAR_Z,LAMBERJAK,GOLEM,VEDMA};


	public string map = string.Empty;
	public int id_level;

	public bool isBoss = false;
	public int touch_to_explosion;
	public SkinsBoss skinBoss = SkinsBoss.NON;

	public Dictionary<int,SubLevel> subMapZones = new Dictionary<int,SubLevel>() ;

	public int SetZone(string _nZone)
	{
		// A line has the form header^map^zone data. Anything other than exactly three non-empty
		// parts leaves the level unchanged and returns the current id_level, which is 0 on a new
		// Level. Example: the header "lvl12_5_2_skinMummy_BOSS" gives id 12, touches 5, sub-zone 2
		// and skin MUMMY.
		string[] splStr = _nZone.Split(new string[] {"^"}, System.StringSplitOptions.RemoveEmptyEntries);
		
		if (splStr.Length == 3) {			
			string headMap = splStr [0];
			map = splStr [1];


			string[] splHead = headMap.Split(new string[] {"_"}, System.StringSplitOptions.RemoveEmptyEntries);
			if (splHead.Length > 0 && splHead [0].Contains ("lvl"))
			{
				id_level = int.Parse(splHead [0].Replace("lvl",string.Empty));
				// The header needs at least two parts here. int.Parse throws if the id or the
				// touch count is not a number.
				touch_to_explosion = int.Parse(splHead [1]);


				if (splHead.Length >= 5 && splHead [4] == "BOSS") 
				{
					isBoss = true;
						SubLevel nLvl = new SubLevel(int.Parse(splHead [2]),touch_to_explosion,splStr [2]);
						// A later line with the same sub-zone number replaces the earlier
						// sub-zone.
						subMapZones[nLvl.sub_num_id] = nLvl;

						// An unrecognised skin name keeps the current value, which is NON on a new
						// Level.
						if   (splHead [3] == "skinPumpkin")
						     skinBoss = SkinsBoss.PUMPKIN;
						else if (splHead [3] == "skinZombiePumpkin")
						     skinBoss = SkinsBoss.PUMPKIN_Z; 
						else if (splHead [3] == "skinGhostEvil")
							 skinBoss = SkinsBoss.GHOST_E; 
						else if (splHead [3] == "skinLordDrakula")
							 skinBoss = SkinsBoss.DRAKULA_L;
						else if (splHead [3] == "skinMummy")
							skinBoss = SkinsBoss.MUMMY;
						else if (splHead [3] == "skinVampire")
							skinBoss = SkinsBoss.VAMPIRE;
						else if (splHead [3] == "skinZombieNegar")
							skinBoss = SkinsBoss.NEGAR_Z;
						else if (splHead [3] == "skinLumberjack")
							skinBoss = SkinsBoss.LAMBERJAK;
						else if (splHead [3] == "skinGolem")
							skinBoss = SkinsBoss.GOLEM;
						else if  (splHead [3] == "skinVedma")
							skinBoss = SkinsBoss.VEDMA;

				}
				else
				{
					// A non-boss line always goes to sub-zone 1, so a repeated id replaces that
					// entry. map is overwritten on every call.
					SubLevel nLvl = new SubLevel(1,touch_to_explosion,splStr [2]);
					subMapZones[1] = nLvl;
				}
				
			}
		}
		
		return id_level;
	}

	public string GetZone(int _subId)
	{
		// A sub-zone number that is not present gives an empty string here and 0 from
		// GetTouchesAtZone, rather than an exception.
		if(subMapZones.ContainsKey(_subId))
		{
			return subMapZones[_subId].map;
		}
		return string.Empty;
	}

	public int GetTouchesAtZone(int _subId)
	{
		if(subMapZones.ContainsKey(_subId))
		{
			return subMapZones[_subId].touch_num;
		}
		return 0;
	}

	public int GetCountSubZones()
	{
		return subMapZones.Count;
	}

};
