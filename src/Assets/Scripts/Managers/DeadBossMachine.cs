/*
 * Plays the boss death sequence as chained coroutines. First it hides the boss's two trains and
 * makes it speak. Next comes a pre-death effect with camera shake for 1.9 s, then the death
 * explosion and the destruction of the boss object. A tomb appears 0.7 s later, and after 3 more
 * seconds the result window opens. A static instance set in Awake lets other code start the
 * sequence through StartStateMachine.
 */
using UnityEngine;
using System.Collections;

public class DeadBossMachine : MonoBehaviour {
	
	public static DeadBossMachine instance;
	
	public static DeadBossMachine GetInstance()
	{
		return instance;
	}
	
	private void Awake()
	{
		instance = this;
	}
	
	public void StartStateMachine()
	{
		GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().first_train.gameObject.SetActive(false);
		GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().second_train.gameObject.SetActive(false);

		GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().Speak(10);

		StartCoroutine( StateShakeCamera() );


	}
	
	private IEnumerator StateShakeCamera()
	{
		GameObject pre_dead_effect = GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().pre_dead_effect;
		
		Vector3 boss_last_pos = GeneratorLevel.s_GeneratorLevel.current_Boss.transform.position;
		
		GameObject effect = Instantiate( pre_dead_effect
		                                ,boss_last_pos
		                                ,Quaternion.identity ) as GameObject;
		
		effect.SetActive(true);
		
		// Sound
		SoundsController.GetInstance().PlaySingle(SoundsController.Track.Boss_expl_sleif);



		ShakeCamera.GetInstance().EmitShake();
		
		// The shake runs for 1.9 s and is stopped before the death stage starts.
		yield return new WaitForSeconds(1.9f);

		// Sound
		SoundsController.GetInstance().PlaySingle(SoundsController.Track.Boss_rip);

		ShakeCamera.GetInstance().StopShake();
		
		StartCoroutine( StateDeadEffect() );
	}
	
	private IEnumerator StateDeadEffect()
	{
        GameObject dead_effect = GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().dead_effect_explosion;
		
		// The position, the death effect and the tomb sprite are all read now, because
		// current_Boss is destroyed below and only these copies are used after the yield.
		Vector3 boss_last_pos = GeneratorLevel.s_GeneratorLevel.current_Boss.transform.position;
		
        GameObject boss_tumb_effect = GeneratorLevel.s_GeneratorLevel.boss_tumb_effect;
        Sprite tumb_skin = GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().tumb_skin;
		
		GameObject effect = Instantiate( dead_effect
		                                ,boss_last_pos
		                                ,Quaternion.identity ) as GameObject;
		
		effect.SetActive(true);
		
        Destroy( GeneratorLevel.s_GeneratorLevel.current_Boss.gameObject );
		
		yield return new WaitForSeconds(0.7f);
		
        GameObject tumb_object = Instantiate( boss_tumb_effect
		                                     ,boss_last_pos
		                                     ,Quaternion.identity ) as GameObject;

        // The tomb prefab's first child SpriteRenderer receives this boss's tomb sprite.
        tumb_object.GetComponentInChildren<SpriteRenderer>().sprite = tumb_skin;

        yield return new WaitForSeconds(3.0f);
        print("VIctory");
        // Unlocks the GUI before a result window is opened.
        GUI_Manager.GetInstance().isLock = false;
        Destroy(tumb_object);
        // The reward is given only on a first completion: with a last completed level of 7 and a
        // current id of 8, a Reward of 5 gold opens with Victory queued after it, while replaying
        // level 5 opens Victory directly.
        if (SaveGameManager.s_SaveGameManager.GetLastLevelComplete() < GeneratorLevel.s_GeneratorLevel.current_level.id_level)
            {
                GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Reward);
                GUI_Reward.GetInstance().open_after_close = GUI_Manager.WindowType.Victory;
                GUI_Reward.GetInstance().reward_count_txt.text = string.Empty + 5;
                GameCore.s_GameCore.user_gold += 5;
            }
        else GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Victory);
        // Saving after the check means the comparison above sees the value from before this win.
        SaveGameManager.s_SaveGameManager.SaveLevelComplete(GeneratorLevel.s_GeneratorLevel.current_level.id_level);
	}
}
