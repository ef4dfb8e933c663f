/*
 * Central audio player. PlaySingle maps a Track to an inspector-assigned clip and plays it on
 * audioSingleSource, while PlayCycle runs background music on audioBackCircleSource.
 * lastTrackCicle remembers the current music so repeat requests do not restart it; InterfaceClick
 * is its "nothing playing" value, set at start and by PlayCycleStop. The two mute properties gate
 * these paths, and toggling music mute also stops or restarts the game music. Other code reaches
 * the class through the static instance that Awake sets.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour {

	public enum Track{
		InterfaceClick,
		TabShopClick,

		Z_EX_1,
		Z_EX_2,
		Z_EX_3,
		Z_EX_4,
		Z_EX_5,

		Z_FEAR_1,
		Z_FEAR_2,
		Z_FEAR_3,
		Z_FEAR_4,
		Z_FEAR_5,

		OpenVictory,
		OpenGameOver,

		ActionBox,
		ActionIce,
		ActionJelly,
		ActionTumbler,
		ActionWall,

		WallBam,

		GameBack,
		BossBack,

		Z_UP,

		Boss_Pumpkin,
		Boss_Pumpkin_Z,
		Boss_Ghost,
		Boss_Golem,
		Boss_Lamber,
		Boss_Vedma,
		Boss_Vampire,
		Boss_Mummy,
		Boss_Drakula,
		Boss_Negar,

		Mirror,
		BossMove,


		Boss_hit_1,
		Boss_hit_2,
		Boss_hit_3,
		Boss_hit_4,
		Boss_hit_5,

		Boss_expl_sleif,
		Boss_rip,
		Hit_Topor,
		Hit_Stone
	}

	public AudioClip interfaceClick;
	public AudioClip tabShopClick;

	public AudioClip zombie_expl_1;
	public AudioClip zombie_expl_2;
	public AudioClip zombie_expl_3;
	public AudioClip zombie_expl_4;
	public AudioClip zombie_expl_5;

	public AudioClip zombie_fear_1;
	public AudioClip zombie_fear_2;
	public AudioClip zombie_fear_3;
	public AudioClip zombie_fear_4;
	public AudioClip zombie_fear_5;

	public AudioClip zombie_up;

	public AudioClip boss_pumpkin;
	public AudioClip boss_pumpkin_z;
	public AudioClip boss_ghost;
	public AudioClip boss_golem;
	public AudioClip boss_lamber;
	public AudioClip boss_negar;
	public AudioClip boss_mummy;
	public AudioClip boss_vedma;
	public AudioClip boss_vampir;
	public AudioClip boss_drakula;
	public AudioClip boss_move;

	public AudioClip boss_h_1;
	public AudioClip boss_h_2;
	public AudioClip boss_h_3;
	public AudioClip boss_h_4;
	public AudioClip boss_h_5;
	public AudioClip boss_hit_topor;
	public AudioClip boss_hit_stone;

	public AudioClip boss_expl_sheif;
	public AudioClip boss_rip;


	public AudioClip openVictory;
	public AudioClip openGameOver;

	public AudioClip actionBox;
	public AudioClip actionIce;
	public AudioClip actionJelly;
	public AudioClip actionTumbler;
	public AudioClip actionWall;
	public AudioClip actionMirror;

	public AudioClip gameCircleBack;
	public AudioClip bossCircleBack;

	public AudioSource audioSingleSource;
	public AudioSource audioBackCircleSource;

	/// <summary>
	/// The value is only stored; PlaySingle checks it on each call, so muting does not cut off a
	/// one-shot that is already playing.
	/// </summary>
	[HideInInspector]
	public bool isMuteSound {
		set {
			ismute_sound = value;
			
		}
		get {
			return ismute_sound;
		}
	}

	/// <summary>
	/// The field is set before the calls so PlayCycle sees the unmuted state. Unmuting always
	/// resumes GameBack, even if boss music was playing before, because PlayCycleStop had cleared
	/// lastTrackCicle.
	/// </summary>
	[HideInInspector]
	public bool isMuteMusic {
		set {
			ismute_music = value;
			if (value) {
				PlayCycleStop ();
			} else {
				PlayCycle (SoundsController.Track.GameBack);
			}
		}
		get {
			return ismute_music;
		}
	}

	bool ismute_sound = false;
	bool ismute_music = false;

	AudioClip currClip;

	/// <summary>
	/// InterfaceClick has no music branch, so it serves as the value meaning no background track is
	/// active.
	/// </summary>
	private Track lastTrackCicle = Track.InterfaceClick;


	#region instance
	public static SoundsController instance;
	
	public static SoundsController GetInstance(){
		return instance;
	}
	
	void Awake(){
		instance = this;
	}
	#endregion

	/// <summary>
	/// Resetting the last track lets the next PlayCycle call start even the same track again
	/// instead of returning early.
	/// </summary>
	public void PlayCycleStop(){
		audioBackCircleSource.Stop ();
		lastTrackCicle = Track.InterfaceClick;
	}

	public void SoundInterfaceClick(){
		PlaySingle (Track.InterfaceClick);
	}

	public void SoundShopTabClick(){
		PlaySingle (Track.TabShopClick);
	}


	/// <summary>
	/// WallBam, GameBack and BossBack get no clip here, so passing them plays nothing, and neither
	/// does a clip field left unassigned in the inspector.
	/// </summary>
	public void PlaySingle(Track _track){
		if (!isMuteSound) {
			currClip = null;
			if (_track == Track.InterfaceClick) {
				currClip = interfaceClick;
			}else if(_track == Track.TabShopClick){
				currClip = tabShopClick;
			}else if(_track == Track.OpenVictory){
				currClip = openVictory;			
			}else if(_track == Track.OpenGameOver){
				currClip = openGameOver;			
			}else if(_track == Track.ActionBox){
				currClip = actionBox;			
			}else if(_track == Track.ActionIce){
				currClip = actionIce;			
			}else if(_track == Track.ActionJelly){
				currClip = actionJelly;			
			}else if(_track == Track.ActionTumbler){
				currClip = actionTumbler;			
			}else if(_track == Track.ActionWall){
				currClip = actionWall;			
			}else if(_track == Track.Z_EX_1){
				currClip = zombie_expl_1;			
			}else if(_track == Track.Z_EX_2){
				currClip = zombie_expl_2;			
			}else if(_track == Track.Z_EX_3){
				currClip = zombie_expl_3;			
			}else if(_track == Track.Z_EX_4){
				currClip = zombie_expl_4;			
			}else if(_track == Track.Z_EX_5){
				currClip = zombie_expl_5;			
			}else if(_track == Track.Z_FEAR_1){
				currClip = zombie_fear_1;			
			}else if(_track == Track.Z_FEAR_2){
				currClip = zombie_fear_2;			
			}else if(_track == Track.Z_FEAR_3){
				currClip = zombie_fear_3;			
			}else if(_track == Track.Z_FEAR_4){
				currClip = zombie_fear_4;			
			}else if(_track == Track.Z_FEAR_5){
				currClip = zombie_fear_5;			
			}else if(_track == Track.Z_UP){
				currClip = zombie_up;			
			}else if(_track == Track.Mirror){
				currClip = actionMirror;
			}else if(_track == Track.BossMove){
				currClip = boss_move;
			}else if(_track == Track.Boss_Drakula){
				currClip = boss_drakula;
			}else if(_track == Track.Boss_Ghost){
				currClip = boss_ghost;
			}else if(_track == Track.Boss_Golem){
				currClip = boss_golem;
			}else if(_track == Track.Boss_Lamber){
				currClip = boss_lamber;
			}else if(_track == Track.Boss_Mummy){
				currClip = boss_mummy;
			}else if(_track == Track.Boss_Negar){
				currClip = boss_negar;
			}else if(_track == Track.Boss_Pumpkin){
				currClip = boss_pumpkin;
			}else if(_track == Track.Boss_Pumpkin_Z){
				currClip = boss_pumpkin_z;
			}else if(_track == Track.Boss_Vampire){
				currClip = boss_vampir;
			}else if(_track == Track.Boss_Vedma){
				currClip = boss_vedma;
			}

			// This is a separate chain: none of its tracks matched above, so for them currClip is
			// still null here, and for the earlier tracks it changes nothing.
			if(_track == Track.Boss_hit_1){
				currClip = boss_h_1;
			}else if(_track == Track.Boss_hit_2){
				currClip = boss_h_2;
			}else if(_track == Track.Boss_hit_3){
				currClip = boss_h_3;
			}else if(_track == Track.Boss_hit_4){
				currClip = boss_h_4;
			}else if(_track == Track.Boss_hit_5){
				currClip = boss_h_5;
			}else if(_track == Track.Boss_expl_sleif){
				currClip = boss_expl_sheif;
			}else if(_track == Track.Boss_rip){
				currClip = boss_rip;
			}else if(_track == Track.Hit_Topor){
				currClip = boss_hit_topor;
			}else if(_track == Track.Hit_Stone){
				currClip = boss_hit_stone;
			}


			
			// PlayOneShot lets several effects overlap on the one source without replacing its
			// clip.
			if (currClip != null)
				audioSingleSource.PlayOneShot (currClip);
			
		}
	}

	public void PlayCycle(Track _track){
		if (!isMuteMusic) {
			// Asking again for the music already playing returns early, so the track is not
			// restarted from the top.
			if (lastTrackCicle == _track) {
				return;
			}
			
			if( _track == Track.GameBack){
				audioBackCircleSource.clip = gameCircleBack;
				if (audioBackCircleSource.isPlaying) {
					audioBackCircleSource.Stop ();
				}
				audioBackCircleSource.Play ();
			}else if(_track == Track.BossBack){
				audioBackCircleSource.clip = bossCircleBack;
				if(audioBackCircleSource.isPlaying){
					audioBackCircleSource.Stop();
				}
				audioBackCircleSource.Play();
			}
			// This is recorded even for tracks with no branch above, which leave the source
			// untouched.
			lastTrackCicle = _track;
		}
	}
}
