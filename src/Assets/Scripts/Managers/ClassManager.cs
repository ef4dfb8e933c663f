/*
 * Collects the GameCore, GeneratorLevel and LevelManager components on this same GameObject into
 * public fields during Awake.
 */
using UnityEngine;

public class ClassManager : MonoBehaviour {
	public GeneratorLevel mc_GeneratorLevel;
	public LevelManager mc_LevelManager;
	public GameCore mc_GameCore;
	// Use this for initialization
	void Awake () {
		mc_GameCore = GetComponent<GameCore>();
		mc_GeneratorLevel = GetComponent<GeneratorLevel> ();
		mc_LevelManager = GetComponent<LevelManager> ();
	}
}
