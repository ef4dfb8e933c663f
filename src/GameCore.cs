/*
 * Keeps the player's energy, gold and score loaded from SaveGameManager, maps the Escape key to
 * menu moves, and runs a half-second coroutine that decides victory or game over from
 * GeneratorLevel counters. Energy regains one point per 90 seconds, up to 100. time_at_full is the
 * Unix second when the current 90-second interval began, and SaveEnergyPlus and SaveEnergyMinus
 * keep that stamp and the saved value in step. StartLevelMonitor begins the checks, and each
 * outcome branch calls StopLevelMonitor so one result ends the loop. user_unlim_energy == 1 turns
 * off regeneration and the changes made by SaveEnergyPlus and SaveEnergyMinus.
 */
using UnityEngine;
using System.Collections;

public class GameCore : MonoBehaviour {

	public enum MenuStatusType
	{
		TITLE, 
		START,
		SELECT_LEVEL,
		PLAY,
		PAUSE,
		SHOP,
		VICTORY,
		GAMEOVER
	}
	
	/// <summary>
	/// Loop flag for LevelMonitor. After StopLevelMonitor clears it, the coroutine ends at its next
	/// check, up to 0.5 s later.
	/// </summary>
	private bool 			    isWorkMonitor       = false;

	/// <summary>
	/// While true, both BossControl and NormalLevelControl return without judging the level.
	/// </summary>
	public bool                 isZombieExplAnimation    = false;

	public bool 			isEnergyGameOverSwop    = false;
	
	private int 			    _user_energy = 0;
	public int 					user_energy
	{
		get
		{
			return _user_energy;
		}
		set
		{
			// The analytics event fires only on a decrease that ends below 5, e.g. 5→4 reports it,
			// while 3→4 or 10→6 do not.
			if( value < 5 && _user_energy > value ) // Если энергии мало и была трата энергии то отправляем сообщение
			{
				ZBAnalitics.GetInstance().SetEnergyOver();
			}
			
			_user_energy = value;
		}
	}

	public int					user_score     = 0;
	public int                  user_unlim_energy  = 0;

	private int                 _user_gold     = 0;
	public int                  user_gold
	{
		get
		{
			return _user_gold;
		}
		set
		{
			_user_gold = value;
			// Only an upper clamp: assigning 10050 stores 9999, and values below zero pass through
			// unchanged.
			if( _user_gold>9999 ) _user_gold = 9999; 
		}
	}



	/// <summary>
	/// Set in Awake, so other components can reach it from their own Start onward.
	/// </summary>
	public static GameCore s_GameCore;

	public bool isClickZombieLock = true;
	public bool isTimerLoad;


	/// <summary>
	/// The countdown shown is 90 minus the seconds elapsed since this stamp.
	/// </summary>
	public long time_at_full = 0;
	public long timer_escape = 0;
	public int  time_current_minute = 0;
	public int  time_current_seconds = 0;

	public MenuStatusType current_menu_status;



	void Awake ()
	{
		s_GameCore = this;
	}

	void Start () 
	{
		time_at_full = SaveGameManager.s_SaveGameManager.GetEnergyTime();
		timer_escape = SaveGameManager.s_SaveGameManager.GetEnergyTimerEscape();
		user_score   = SaveGameManager.s_SaveGameManager.LoadScore();
		user_gold	 = SaveGameManager.s_SaveGameManager.LoadGold();
		user_energy	 = SaveGameManager.s_SaveGameManager.GetEnergy();
		user_unlim_energy = SaveGameManager.s_SaveGameManager.GetUnlimEnergy();
		
		GUIManager.s_GUIManager.mc_MoneyBar.Init(false, false);

        // Regain while the game was closed. For example, 400 s away gives seconds = 400 and
        // minutes = floor(400 / 90) = 4, so energy rises by 4 and is capped at 100. The variable
        // named minutes counts 90-second intervals.
        if (UnixTimeNow() - time_at_full > 90 && user_unlim_energy == 0)
		{
            int seconds = (int)(UnixTimeNow() - time_at_full);
            int minutes = Mathf.FloorToInt(seconds / 90F);
			
			user_energy = Mathf.Min(user_energy + minutes, 100);

			if( user_energy < 100 && user_unlim_energy == 0 )
			{
				SaveGameManager.s_SaveGameManager.SaveEnergy( user_energy );
				
				// Random.Range with int bounds gives 1 to 19. The new interval therefore starts
				// that many seconds in the past, and the leftover part of the offline time is
				// dropped.
				int _random_seconds = Random.Range(1, 20);
				SaveGameManager.s_SaveGameManager.SaveEnergyTime( UnixTimeNow() - _random_seconds );
				time_at_full = UnixTimeNow() - _random_seconds;
			}
		}
		else if( user_unlim_energy == 1 )// Если есть режим неограниченой энергии.
		{
			GUIManager.s_GUIManager.mc_EnergyBar.Init(true);
		}
		
		
		// Opens Update's per-second energy tick only after Start has loaded the saved values.
		isTimerLoad = true;

		GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Title_GUI.LocalizeWindow();

		GoogleBillingManager.init();
    }


    public long UnixTimeNow()
    {
        // Whole seconds since 1970-01-01 UTC, with the fraction cut off by the cast.
        System.TimeSpan timeSpan = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0));
        return (long)timeSpan.TotalSeconds;
    }


    float secont_counter;
	
	/// <summary>
	/// Counts whole-second ticks and wraps from 6 back to 0.
	/// </summary>
	int timer_save_energy;

	void Update () 
	{
		if( isTimerLoad && user_unlim_energy == 0 )// Если идет загрузка и не включен режим непрерывной энергии.
		{
			secont_counter += Time.deltaTime;
			
			// Subtracts nothing: resetting to 0 drops the fraction past one second, so ticks run
			// slightly slower than real time.
			if( secont_counter >= 1.0f )
			{
				timer_save_energy += 1;
				if(timer_save_energy == 6 ) timer_save_energy = 0;
				
				secont_counter = 0;
				
				if( user_energy < 100 )// Если энергия не полная то отнимаем по 1 сек.
				{
					// Example: 70 s since time_at_full leaves 20, shown as 0 min 20 s. Once 90 s
					// have passed, time clamps to 0 and SaveEnergyPlus(1) adds a point and
					// restarts the interval.
					float time = 90 - (UnixTimeNow() - time_at_full);
                    if (time < 0) time = 0;
					
					if( time >= 0 ) 
					{
						time_current_minute  = Mathf.FloorToInt( time / 60.0F );
						time_current_seconds = (int)time - time_current_minute * 60;
						
						if( time == 0 ) // Если время вышло и отнялось.
						{
							// SaveEnergyPlus moves time_at_full only while energy stays below 100,
							// so reaching 100 leaves the old stamp in place.
							SaveEnergyPlus( 1 );
						}
					}
					
					GUIManager.s_GUIManager.mc_EnergyBar.SetNormalEnergyBg();
					
					GUIManager.s_GUIManager.mc_EnergyBar.SetEnergy( user_energy );
					GUIManager.s_GUIManager.mc_EnergyBar.SetMinute( time_current_minute );
					GUIManager.s_GUIManager.mc_EnergyBar.SetSecond( time_current_seconds );
				}
				else if( !GUIManager.s_GUIManager.mc_EnergyBar.isFullEnergyInit )// Если энергия не инициилизирована.
				{
					
					time_current_minute = 0;
					time_current_seconds = 0;
					user_energy = 100;
					
					GUIManager.s_GUIManager.mc_EnergyBar.SetFullEnergyBg();
					
					GUIManager.s_GUIManager.mc_EnergyBar.SetEnergy( user_energy );
					GUIManager.s_GUIManager.mc_EnergyBar.SetMinute( time_current_minute );
					GUIManager.s_GUIManager.mc_EnergyBar.SetSecond( time_current_seconds );
				}
			}
		}

		// Grows every frame. An Escape press counts only after more than 1 s since the last
		// accepted press.
		timeEscapeCooldown += Time.deltaTime;
		if ( Input.GetKeyUp("escape") && timeEscapeCooldown > 1.0f )
		{
            timeEscapeCooldown = 0;

            // Escape does nothing while the shop, game-over or victory window is open, but the
            // cooldown is still reset.
            if (GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.Shop) ||
                GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.GameOver) ||
                GUI_Manager.GetInstance().IsWindowOpen(GUI_Manager.WindowType.Victory))
            {
                return;
            }

			// START goes back to the title, SELECT_LEVEL to the start menu, PLAY opens Pause, and
			// TITLE quits. Other states do nothing.
			if ( current_menu_status == MenuStatusType.START )
			{
				GUIManager.s_GUIManager.TitleMenu();
			}
			else if ( current_menu_status == MenuStatusType.SELECT_LEVEL )
			{
				GUIManager.s_GUIManager.StartMenu_FromSelectLevels();
			}
			else if ( current_menu_status == MenuStatusType.PLAY )
			{
				GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Pause);
			}
			else if ( current_menu_status == MenuStatusType.TITLE ) 
			{
				Application.Quit();
			}
		}
	}
	
	public void SaveEnergyPlus( int _delta ) // Сохранение для прибавления энергии.
	{
		if( user_unlim_energy == 1 ) return;
		
		user_energy += _delta;
        // The interval restarts only if at least 90 whole seconds have passed. A point added
        // earlier, while energy stays below 100, keeps the current countdown running.
        if (user_energy < 100 && UnixTimeNow() - time_at_full > 89)
        {
            SaveGameManager.s_SaveGameManager.SaveEnergyTime(UnixTimeNow());
            time_at_full = UnixTimeNow();
        }
		
		SaveGameManager.s_SaveGameManager.SaveEnergy( user_energy );
	}
	
	public void SaveEnergyMinus( int _delta ) // Сохранение для отнимания энергии.
	{
		if( user_unlim_energy == 1 ) return;
		
		// At full energy the countdown is idle, so spending from 100 starts a fresh 90-second
		// interval now.
		if( user_energy == 100 )
		{
             SaveGameManager.s_SaveGameManager.SaveEnergyTime(UnixTimeNow());
             time_at_full = UnixTimeNow();
		}
		
		user_energy -=_delta;
		SaveGameManager.s_SaveGameManager.SaveEnergy( user_energy );
	}
		
	public void StartLevelMonitor()
	{
		isWorkMonitor = true;
		// The loop body runs at once and then every 0.5 s while isWorkMonitor holds.
		StartCoroutine( LevelMonitor() );
	}
	
	public void StopLevelMonitor()
	{
		isWorkMonitor = false;
	}

	IEnumerator LevelMonitor ()
	{
		while( isWorkMonitor )
		{
			
			if( GeneratorLevel.s_GeneratorLevel.isBoss )
			{
				BossControl();
			}
			else
			{
				NormalLevelControl();
			}
				
			yield return new WaitForSeconds(0.5f);
		}
	}

	
	void BossControl ()
	{
		if ( isZombieExplAnimation )  return;

        // The boss counts as beaten when countForExplosion is 40 or less and no bullets remain in
        // the zone. Example: current_sub_id 1 with GetCountSubZones() 2 gives 2 ≤ 2 and moves to
        // the next sub-level, while id 2 gives 3 > 2 and starts the dead-boss sequence.
        if ( GeneratorLevel.s_GeneratorLevel.current_Boss != null &&  GeneratorLevel.s_GeneratorLevel.current_Boss.nodeClass.countForExplosion - 40 <= 0
             && GeneratorLevel.s_GeneratorLevel.stat_bullet_in_zone == 0 )
        {
				if( (GeneratorLevel.s_GeneratorLevel.current_sub_id + 1) <= GeneratorLevel.s_GeneratorLevel.current_level.GetCountSubZones() )
				{
					GUIManager.s_GUIManager.NextSubLevel();
				}
				else
				{
					print("DeadBossMachine.GetInstance().StartStateMachine()");
					DeadBossMachine.GetInstance().StartStateMachine();
					// Locks the GUI and stops the monitor, so no further outcome is judged while
					// the dead-boss sequence runs.
					GUI_Manager.GetInstance().isLock = true;
					s_GameCore.StopLevelMonitor();
				}
		
		}
		else if ( GeneratorLevel.s_GeneratorLevel.stat_click_user == 0 &&  GeneratorLevel.s_GeneratorLevel.stat_bullet_in_zone == 0 ) // GameOwer ( Условия: пуль нет и 0 нажатий игрока осталось. ).
		{
            if ((GeneratorLevel.s_GeneratorLevel.current_sub_id + 1) <= GeneratorLevel.s_GeneratorLevel.current_level.GetCountSubZones())
			{
				GUIManager.s_GUIManager.NextSubLevel();
			}
			else
			{
				print( "GameOwer" );
				
				GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().first_train.gameObject.SetActive(false);
				GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().second_train.gameObject.SetActive(false);
	
				SoundsController.GetInstance().PlaySingle( SoundsController.Track.OpenGameOver );		
	
				GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.GameOver);
				s_GameCore.StopLevelMonitor();
			}
			
		}
		else if ( GeneratorLevel.s_GeneratorLevel.stat_click_user > 0 &&  GeneratorLevel.s_GeneratorLevel.stat_bullet_in_zone == 0 && GeneratorLevel.s_GeneratorLevel.stat_zombie_in_zone == 0 )
		{
            if ((GeneratorLevel.s_GeneratorLevel.current_sub_id + 1) <= GeneratorLevel.s_GeneratorLevel.current_level.GetCountSubZones())
			{
				GUIManager.s_GUIManager.NextSubLevel();
			}
			else
			{
				print( "GameOwer" );
				
				GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().first_train.gameObject.SetActive(false);
				GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().second_train.gameObject.SetActive(false);
	
				SoundsController.GetInstance().PlaySingle( SoundsController.Track.OpenGameOver );		
	
				GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.GameOver);
				s_GameCore.StopLevelMonitor();
			}
		}
	}
	
	void NormalLevelControl ()
	{
		
		if ( isZombieExplAnimation )  return;
			
		// Checked first, so an empty zone with no bullets wins even when the clicks have reached
		// 0.
		if( GeneratorLevel.s_GeneratorLevel.stat_zombie_in_zone == 0 && GeneratorLevel.s_GeneratorLevel.stat_bullet_in_zone == 0 ) // Victory
		{
			
			print( "VIctory" ); 
			//save_level
			if( !GeneratorLevel.s_GeneratorLevel.isRandomLevel && SaveGameManager.s_SaveGameManager.GetLastLevelComplete() < GeneratorLevel.s_GeneratorLevel.current_level.id_level ) 
			{
				
				GUI_Manager.GetInstance().OpenWindow( GUI_Manager.WindowType.Reward );
				
				GUI_Reward.GetInstance().open_after_close = GUI_Manager.WindowType.Victory;
				GUI_Reward.GetInstance().reward_count_txt.text = "" + 1;
				
				s_GameCore.user_gold += 1;
			}
			else 
			{
				GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Victory);
			}
            
				
			// Progress and best score are saved here only for non-random levels. A random level's
			// score is saved on game over instead.
			if (!GeneratorLevel.s_GeneratorLevel.isRandomLevel)
			{
				SaveGameManager.s_SaveGameManager.SaveLevelComplete( GeneratorLevel.s_GeneratorLevel.current_level.id_level );

				// save_score
				if( user_score > SaveGameManager.s_SaveGameManager.LoadScore() ) 
				{
					SaveGameManager.s_SaveGameManager.SaveScore(user_score);
				}
			}
			
			SoundsController.GetInstance().PlaySingle( SoundsController.Track.OpenVictory );		
			s_GameCore.StopLevelMonitor();
		}
		else if( GeneratorLevel.s_GeneratorLevel.stat_click_user == 0 && GeneratorLevel.s_GeneratorLevel.stat_bullet_in_zone == 0 ) // GameOwer ( Условия: пуль нет и 0 нажатий игрока осталось ).
		{
			print( "GameOwer" ); 

			SoundsController.GetInstance().PlaySingle( SoundsController.Track.OpenGameOver );		

			GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.GameOver);
            if(GeneratorLevel.s_GeneratorLevel.isRandomLevel && user_score > SaveGameManager.s_SaveGameManager.LoadScore() ) 
			{
				SaveGameManager.s_SaveGameManager.SaveScore( user_score );
			}
			s_GameCore.StopLevelMonitor();
		}
	}
	float timeEscapeCooldown;
}
