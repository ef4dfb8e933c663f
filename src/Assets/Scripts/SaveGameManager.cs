/*
 * Stores player progress in PlayerPrefs: energy, gold, score, an unlimited-energy flag and the set
 * of completed levels. A static instance is set in Awake, and Start loads the level list, so the
 * other members should be called after Start. The completed levels are kept in memory as a list
 * and written back as one comma-separated string on each new completion.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class SaveGameManager : MonoBehaviour 
{
	/// <summary>
	/// Completion order is kept: GetLastLevelComplete returns the last id added, which need not be
	/// the highest.
	/// </summary>
	private List<int> listDumpLevels = new List<int>();
	private int max_open_level = 0;

	public static SaveGameManager s_SaveGameManager;


	private void Awake()
	{
		s_SaveGameManager = this;
	}

	private void Start()
	{
		LoadSaveLevels();
	}

	#region SAVE_DATA

	public void SaveUnlimEnergy()
	{
		PlayerPrefs.SetInt("unlim_energy", 1);
	}

	public int GetUnlimEnergy()
	{
		return PlayerPrefs.GetInt("unlim_energy", 0);
	}

	public void SaveEnergy(int _energy)
	{
		// Energy above 100 is clamped, and the clamped value is written back to GameCore so the
		// live value matches the saved one.
		if (_energy > 100)
		{
			GameCore.s_GameCore.user_energy = 100;
			_energy = 100;
		}
		PlayerPrefs.SetInt("energy", _energy);
	}
	
	public int GetEnergy()
	{
		return PlayerPrefs.GetInt("energy", 100);
	}

	/// <summary>
	/// Longs are saved as strings because PlayerPrefs only stores int, float and string.
	/// </summary>
	public void SaveEnergyTime(long _time_at_full)
	{
		PlayerPrefs.SetString("energy_time", string.Empty+_time_at_full);
	}

	public void SaveEnergyTimerEscape(long _time_left)
	{
		PlayerPrefs.SetString("energy_timer_escape", string.Empty+_time_left);
	}

	public long GetEnergyTime()
	{
		// With nothing saved, this defaults to the current Unix time from GameCore.
		return long.Parse(PlayerPrefs.GetString("energy_time", string.Empty+GameCore.s_GameCore.UnixTimeNow()));
	}

	public long GetEnergyTimerEscape()
	{
		return long.Parse(PlayerPrefs.GetString("energy_timer_escape", string.Empty+0));
	}

	public void SaveGold(int _gold)
	{
		PlayerPrefs.SetInt("gold", _gold);
	}

	public void SaveScore(int _score)
	{
		PlayerPrefs.SetInt("score", _score);
	}

	public int LoadScore()
	{
		return PlayerPrefs.GetInt("score", 0);
	}

	public int LoadGold()
	{
		return PlayerPrefs.GetInt("gold", 0);
	}
	#endregion

	#region SAVE_LEVELS

	public int GetMaxOpenLevel()
	{
		return max_open_level;
	}
	
	public void SaveLevelComplete(int _id)
	{
		// Duplicate ids are ignored, so replaying a level causes no write. Example: saving 3, then
		// 5, then 3 stores "3,5," and max_open_level is 5.
		if (listDumpLevels.Contains(_id) == false)
		{
			listDumpLevels.Add(_id);
			if (max_open_level < _id)
			{
				max_open_level = _id;
			}
			PlayerPrefs.SetString ("LevelsComplete", ConvertList_Int_to_String (listDumpLevels));
		}
	}

	public void LoadSaveLevels()
	{
		if (PlayerPrefs.HasKey ("LevelsComplete")) 
		{
			string saved_levels = PlayerPrefs.GetString ("LevelsComplete");
			string[] separators = {","};
			// The saved string ends with a trailing comma, and RemoveEmptyEntries drops the empty
			// piece it leaves. A non-numeric piece makes int.Parse throw.
			string[] level_ids = saved_levels.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
			listDumpLevels = ConvertArray_string_to_listInt (level_ids);
			print (saved_levels);
		}
	}

	public List<int> GetSaveLevels()
	{
		return listDumpLevels;
	}

	public int GetLastLevelComplete()
	{
		int li_toReturn = 0;

		if (listDumpLevels.Count > 0) 
		{
			li_toReturn = listDumpLevels [listDumpLevels.Count-1];
		}

		return li_toReturn;
	}

	private List<int> ConvertArray_string_to_listInt(string[] _array)
	{
		// Recomputed from scratch because the loaded list replaces whatever was in memory.
		max_open_level = 0;
		List<int> levels = new List<int> ();
		foreach (string s in _array) 
		{
			int id = int.Parse (s);
			levels.Add (id);
			if (max_open_level < id)
			{
				max_open_level = id;
			}
		}
		return levels;
	}

	private string ConvertList_Int_to_String(List<int> _list)
	{
		StringBuilder sb = new StringBuilder();
		foreach(int i in _list)
		{
			sb.Append (i).Append(",");
		}
		return sb.ToString();
	}
	#endregion
}
