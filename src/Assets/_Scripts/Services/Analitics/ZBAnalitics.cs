/*
 * Reports arcade level loads, level loads and energy running out as GET requests whose query
 * string carries a per-device id and, where given, the level number. The id is created on the
 * first report and kept in PlayerPrefs under GUCode, so later reports reuse it. Each request runs
 * in a coroutine whose response is never read, and isAnaliticsWork turns all three reports off.
 */
using UnityEngine;
using System.Collections;

public class ZBAnalitics : MonoBehaviour {

	public bool isAnaliticsWork = true;


	#region instance
	public static ZBAnalitics instance;
	
	
	public static ZBAnalitics GetInstance(){
		return instance;
	}
	
	void Awake(){
		instance = this;
	}
	#endregion

	public void SetLoadArcada(int _level){
		if(isAnaliticsWork){
			string url = "http://stats.example/stat_arcada.php?";
			string unic_key = string.Empty;
			string lvl = _level.ToString();
			if(PlayerPrefs.HasKey("GUCode")){
				unic_key = PlayerPrefs.GetString("GUCode");
			}else{
				unic_key = GenerateUnicCode();
				PlayerPrefs.SetString("GUCode", unic_key);
			}
			
			url += "id="+unic_key+"&level="+lvl;
			
			StartCoroutine(QuerySend(url));
		}
	}


	public void SetLoadLevel(int _level, int _sub){
		if(isAnaliticsWork){
			string url = "http://stats.example/stat.php?";
			string unic_key = string.Empty;
			string lvl = _level.ToString();
			
			// Sub values above 1 return before the id is read or created, so only sub values of 1
			// or less are reported.
			if(_sub > 1){
				return;
			}
			
			if(PlayerPrefs.HasKey("GUCode")){
				unic_key = PlayerPrefs.GetString("GUCode");
			}else{
				unic_key = GenerateUnicCode();
				PlayerPrefs.SetString("GUCode", unic_key);
			}
			
			url += "id="+unic_key+"&level="+lvl;
			
			StartCoroutine(QuerySend(url));
		}
	}

	public void SetEnergyOver(){
		if(isAnaliticsWork){
			string url = "http://stats.example/stat_energy_over.php?";
			string unic_key = string.Empty;
			
			if(PlayerPrefs.HasKey("GUCode")){
				unic_key = PlayerPrefs.GetString("GUCode");
			}else{
				unic_key = GenerateUnicCode();
				PlayerPrefs.SetString("GUCode", unic_key);
			}
			
			url += "id="+unic_key;
			
			StartCoroutine(QuerySend(url));
		}
	}

	IEnumerator QuerySend(string _url){
		// The coroutine yields until the WWW request finishes, and the result is discarded.
		WWW site = new WWW(_url);
		yield return site;
	}
	private string GenerateUnicCode(){
		// Range excludes its max, so the parts are 1 to 999, 100 to 999 and 1 to 999, joined with
		// no separators: 7, 250 and 31 give user_725031.
		return "user_" + Random.Range(1,1000) + Random.Range(100,1000) + Random.Range(1,1000);
	}
}
