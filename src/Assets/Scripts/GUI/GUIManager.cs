/*
 * Drives the moves between the title, start and level-select menus and gameplay, and starts puzzle
 * and arcade levels. Awake publishes the instance as a static singleton. Moves that need a screen
 * fade store this object and the name of an *_AfterFade method in ScreenFader, then set fadeOut;
 * those methods clear or reload the board and set fadeIn. New levels start through InStartPazzle
 * or InStartArcada, which load the board, start the level monitor and set the menu status to PLAY.
 * GetSpriteNum maps numbers to digit sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Groups the menu panel references so they can be set as one block in the Inspector.
/// </summary>
[System.Serializable]
public class MenuGUI{
	public GameObject gui_menu_general_object;
	public Menu_Level_Select_GUI mc_Menu_Level_Select_GUI;
	public Menu_Start_GUI mc_Menu_Start_GUI;
	public Menu_Title_GUI mc_Menu_Title_GUI;
}

/// <summary>
/// Groups the in-level panels and the boss message bubble for the Inspector.
/// </summary>
[System.Serializable]
public class LevelGUI{
	public GameObject gui_level_general_object;
	public Level_Top_Panel_GUI mc_Level_Top_Panel_GUI;
	public Level_Bottom_Panel_GUI mc_Level_Bottom_Panel_GUI;
    public GUI_BossMessage mc_BossMessage;
}
public class GUIManager : MonoBehaviour {
    
    /// <summary>
    /// Set in Awake; if several managers exist, the last one to wake is the one used.
    /// </summary>
    public static GUIManager s_GUIManager;
    
    /// <summary>
    /// Chooses which sprite list GetSpriteNum reads; the order of the values differs from the order
    /// of the list fields, so the switch matches them by name.
    /// </summary>
    public enum NumberSpriteType
    {
        GREEN_SMALL,
        ORANGE_BIG,
        ORANGE_SMALL,
        GREEN_BIG,
        ORANGE_LIGHT,
        SILVER_BIG,
        ORANGE_SHOP,
        BLUE_BIG
    }
    public MenuGUI              mc_MenuGUI;
    public LevelGUI             mc_LevelGUI;
    public GUI_EnergyBar        mc_EnergyBar;
    public GUI_MoneyBar         mc_MoneyBar;
    
    /// <summary>
    /// Each list is indexed by the number passed to GetSpriteNum, so it needs an entry for every
    /// number that will be shown.
    /// </summary>
    public List<Sprite> listNumberGreenSmall      = new List<Sprite>();
    public List<Sprite> listNumberGreenBig        = new List<Sprite>();
    
    public List<Sprite> listNumberOrangeLight     = new List<Sprite>();
    public List<Sprite> listNumberOrangeBig       = new List<Sprite>();
    public List<Sprite> listNumberOrangeSmall     = new List<Sprite>();
    public List<Sprite> listNumberOrangeShop      = new List<Sprite>();
    
    public List<Sprite> listNumberSilverBig       = new List<Sprite>();
    public List<Sprite> listNumberBlueBig         = new List<Sprite>();
    
	// Use this for initialization
	void Awake () {
        s_GUIManager = this;
    }
    
    void Start () {
        
    }
    //---------------------------------------
    //             MENU
    //---------------------------------------
    public void TitleMenu()
    {
        // mc_MenuGUI and s_GUIManager.mc_MenuGUI are the same object once Awake has set the
        // singleton to this instance.
        mc_MenuGUI.mc_Menu_Start_GUI.anim.SetTrigger("hide");
        s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger("hide");
        s_GUIManager.mc_EnergyBar.anim.SetTrigger("hide");
        
        mc_MenuGUI.mc_Menu_Title_GUI.LocalizeWindow();
        mc_MenuGUI.mc_Menu_Title_GUI.anim.SetTrigger("show");
        s_GUIManager.mc_MenuGUI.mc_Menu_Title_GUI.anim_likeAndSetting.SetTrigger("show");
        
        GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.TITLE;
    }
    
    public void StartMenu()
    {
        // Only acts while the fader status is fadeStatusIn; in any other fader state a press does
        // nothing.
        if (ScreenFader.faderStatus == ScreenFader.FadeStatus.fadeStatusIn)
        {
            // The level monitor is stopped before fading out, and the board is cleared later in
            // StartMenu_AfterFade.
            GameCore.s_GameCore.StopLevelMonitor();
            ScreenFader.objectMethod = gameObject;
            ScreenFader.nameMethod = "StartMenu_AfterFade";
            ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeOut;
            
            SoundsController.GetInstance().PlayCycle( SoundsController.Track.GameBack );
        }
    }
    
    public void StartMenu_FromSelectLevels()
    {
        // Returning from level select uses no fade and no ClearZone, unlike StartMenu_AfterFade.
        s_GUIManager.mc_EnergyBar.Init(true);
        
        mc_MenuGUI.mc_Menu_Level_Select_GUI.arrows_anim.SetTrigger("hide");
        // Hides whichever level page is showing: levelsGUI_1 when isOnePackLevel is set, otherwise
        // levelsGUI_2.
        if (s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.isOnePackLevel) mc_MenuGUI.mc_Menu_Level_Select_GUI.levelsGUI_1.anim.SetTrigger("hide_left");
        else mc_MenuGUI.mc_Menu_Level_Select_GUI.levelsGUI_2.anim.SetTrigger("hide_left");
        
        mc_MenuGUI.mc_Menu_Title_GUI.LocalizeWindow();
        mc_MenuGUI.mc_Menu_Start_GUI.LocalizeWindow();
        mc_MenuGUI.mc_Menu_Start_GUI.anim.SetTrigger("show");
        s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger("show");
        
        // Both triggers are set in the same frame; the energy bar's Animator controller decides
        // how they play out.
        mc_EnergyBar.anim.SetTrigger("hide");
        mc_EnergyBar.anim.SetTrigger("show");
        
        GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.START;
    }
    
    public void StartMenu_AfterFade()
    {
        // Runs once the screen is faded out: clear the board and turn off the level GUI while
        // nothing is visible, then rebuild the start menu and fade back in.
        GeneratorLevel.s_GeneratorLevel.ClearZone();
        mc_LevelGUI.gui_level_general_object.SetActive(false);
        
        s_GUIManager.mc_EnergyBar.Init(true);
        
        mc_MenuGUI.mc_Menu_Title_GUI.LocalizeWindow();
        mc_MenuGUI.mc_Menu_Start_GUI.LocalizeWindow();
        mc_MenuGUI.mc_Menu_Start_GUI.anim.SetTrigger("show");
        s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger("show");

        mc_EnergyBar.anim.SetTrigger("hide");
        mc_EnergyBar.anim.SetTrigger("show");
        
        ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeIn;
        
        GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.START;
        
    }

    public void Puzzle_Btn_Click()
    {
            // Opens level select on the page that holds the highest open level; for example, a max
            // open level of 27 gives FloorToInt(2.7) = 2.
            mc_MenuGUI.mc_Menu_Level_Select_GUI.SetInitLevels(Mathf.FloorToInt(SaveGameManager.s_SaveGameManager.GetMaxOpenLevel() / 10.0f),true);
    }

    public void Arcada_Btn_Click()
    {
        // Arcade starts without a fade-out; InStartArcada sets fadeIn as well, before it is set
        // again below.
        mc_MenuGUI.mc_Menu_Start_GUI.anim.SetTrigger("hide");
        s_GUIManager.mc_MenuGUI.mc_Menu_Start_GUI.anim_Rating.SetTrigger("hide");
        StartRandomGame();
        
        ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeIn;
    }
    //---------------------------------------
    //             GAME
    //---------------------------------------
    public void StartGame(int _idLevel)
    {
        // Puzzle levels hide the score panel, while arcade levels show it.
        mc_LevelGUI.gui_level_general_object.SetActive(true);

        mc_LevelGUI.mc_Level_Bottom_Panel_GUI.ScoreHide();

        mc_LevelGUI.mc_Level_Top_Panel_GUI.LocalizeWindow();
        mc_LevelGUI.mc_Level_Bottom_Panel_GUI.LocalizeWindow();
        
        GameCore.s_GameCore.StopLevelMonitor();
        
        // current_zone_id holds the puzzle level id, so NextLevelGame can move on by incrementing
        // it.
        GeneratorLevel.s_GeneratorLevel.current_zone_id = _idLevel;

        InStartPazzle(_idLevel, 1);
    }
    
    public void StartRandomGame()
    {
        mc_LevelGUI.gui_level_general_object.SetActive(true);

        mc_LevelGUI.mc_Level_Bottom_Panel_GUI.ScoreShow();

        mc_LevelGUI.mc_Level_Top_Panel_GUI.LocalizeWindow();
        mc_LevelGUI.mc_Level_Bottom_Panel_GUI.LocalizeWindow();
        
        GameCore.s_GameCore.StopLevelMonitor();
        
        // An arcade run always begins at zone 1, with stat_click_user set to 5 and a score of 0;
        // RestartGame repeats this reset for random levels.
        GeneratorLevel.s_GeneratorLevel.current_zone_id = 1;
        GeneratorLevel.s_GeneratorLevel.stat_click_user = 5;
        GameCore.s_GameCore.user_score = 0;
        s_GUIManager.mc_LevelGUI.mc_Level_Bottom_Panel_GUI.SetScore( 0 );
        
        InStartArcada(1);
        
    }
    
    public void RestartGame()
    {
        GameCore.s_GameCore.StopLevelMonitor();
        // A puzzle restart keeps current_zone_id, so NextLevelGame_AfterFade reloads the same
        // level; an arcade restart resets the run to zone 1.
        if(GeneratorLevel.s_GeneratorLevel.isRandomLevel)
        {
            GeneratorLevel.s_GeneratorLevel.current_zone_id = 1;
            GeneratorLevel.s_GeneratorLevel.stat_click_user = 5;
            GameCore.s_GameCore.user_score = 0;
            s_GUIManager.mc_LevelGUI.mc_Level_Bottom_Panel_GUI.SetScore( 0 );
        }

        ScreenFader.objectMethod = gameObject;
        // Restart reuses the next-level callback; which level loads depends only on
        // current_zone_id.
        ScreenFader.nameMethod = "NextLevelGame_AfterFade";
        ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeOut;
    }
    
    public void NextLevelGame()
    {
        GameCore.s_GameCore.StopLevelMonitor();
        // The id is advanced before the fade so the callback loads the new id; for example, zone 4
        // becomes 5.
        GeneratorLevel.s_GeneratorLevel.current_zone_id++;
        
        ScreenFader.objectMethod = gameObject;
        ScreenFader.nameMethod = "NextLevelGame_AfterFade";
        ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeOut;
    }

    public void NextLevelGame_AfterFade()
    {
        GeneratorLevel.s_GeneratorLevel.ClearZone();

        
        mc_LevelGUI.mc_Level_Top_Panel_GUI.LocalizeWindow();
        mc_LevelGUI.mc_Level_Bottom_Panel_GUI.LocalizeWindow();
        
        // isRandomLevel picks the mode: a puzzle reloads by id with sub-level 1, while arcade asks
        // LevelManager for a random level for the zone.
        if(!GeneratorLevel.s_GeneratorLevel.isRandomLevel)
                            InStartPazzle(GeneratorLevel.s_GeneratorLevel.current_zone_id, 1);
        else
                            InStartArcada(GeneratorLevel.s_GeneratorLevel.current_zone_id);

    }
    
    public void NextSubLevel()
    {
        GameCore.s_GameCore.StopLevelMonitor();
        
        // The boss skin is moved to the FadeScreen sorting layer at order 3 before the fade-out
        // begins.
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().renderer_boss_skin.sortingOrder = 3;
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().renderer_boss_skin.sortingLayerName = "FadeScreen";
        
        // The boss's iterators are stopped and ClearObjectFromWorks is applied to it before the
        // fade.
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().StopIterators();
        GeneratorLevel.s_GeneratorLevel.ClearObjectFromWorks( GeneratorLevel.s_GeneratorLevel.current_Boss );

        ScreenFader.objectMethod = gameObject;
        ScreenFader.nameMethod = "MoveEffect_AfterFade";
        ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeOut;
    }
    
    public void MoveEffect_AfterFade()
    {
        print("MoveEffect_AfterFade");
        
        // MoveEffect is started by name with true here; MoveUpEffect later starts it with false on
        // the reloaded sub-level.
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().StartCoroutine("MoveEffect",true);
    }
    
    public void MoveUpEffect()
    {
        print("MoveUpEffect");
        
        // countForExplosion is saved before ClearZone and the reload, then written to current_Boss
        // afterwards, so the count carries over to the next sub-level.
        int boss_blood_count = GeneratorLevel.s_GeneratorLevel.current_Boss.nodeClass.countForExplosion;
        // Step to the next sub-level of current_level before reloading it.
        GeneratorLevel.s_GeneratorLevel.current_sub_id++ ;
        GeneratorLevel.s_GeneratorLevel.ClearZone();
        GeneratorLevel.s_GeneratorLevel.LoadPazzleToGame( GeneratorLevel.s_GeneratorLevel.current_level, GeneratorLevel.s_GeneratorLevel.current_sub_id );
        
        GeneratorLevel.s_GeneratorLevel.current_Boss.nodeClass.countForExplosion = boss_blood_count;
        // The number shown is the count minus 40; for example, a count of 100 shows 60.
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().SetBloodNumbers(boss_blood_count - 40);
        
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().renderer_boss_skin.sortingOrder = 3;
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().renderer_boss_skin.sortingLayerName = "FadeScreen";
        GeneratorLevel.s_GeneratorLevel.current_Boss.GetComponent<ActionOnBoss>().StartCoroutine("MoveEffect",false);
    }
    //---------------------------------------
    //             GAME PAZZLE
    //---------------------------------------
    private void InStartPazzle(int _idLevel,int _subId)
    {
        
        // Clears the energy game-over flag and unlocks zombie clicks around the load, then fades
        // in and sets the status to PLAY.
        GameCore.s_GameCore.isEnergyGameOverSwop = false;
        
        // LevelManager supplies the level by id, and _subId picks which of its sub-levels is
        // built.
        GeneratorLevel.s_GeneratorLevel.LoadPazzleToGame(LevelManager.s_LevelManager.GetLevel(_idLevel),_subId);

        GameCore.s_GameCore.StartLevelMonitor();
        GameCore.s_GameCore.isClickZombieLock = false;
        
        ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeIn;
        
        GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.PLAY;
    }
    //---------------------------------------
    //             GAME ARCADA
    //---------------------------------------
    private void InStartArcada(int _idLevel)
    {
        
        GameCore.s_GameCore.isEnergyGameOverSwop = false;
        
        // Arcade levels come from GetRandomLevel for the zone id and are loaded without a
        // sub-level id.
        GeneratorLevel.s_GeneratorLevel.LoadArcadaToGame(LevelManager.s_LevelManager.GetRandomLevel(_idLevel));

        GameCore.s_GameCore.StartLevelMonitor();
        GameCore.s_GameCore.isClickZombieLock = false;
        
        ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeIn;
    
        GameCore.s_GameCore.current_menu_status = GameCore.MenuStatusType.PLAY;
    }

    /// <summary>
    /// Returns the sprite at index _sNum from the list picked by _numType; an index outside that
    /// list throws ArgumentOutOfRangeException, and a type with no case returns null.
    /// </summary>
    public Sprite GetSpriteNum(int _sNum,GUIManager.NumberSpriteType _numType)
    {
        switch(_numType){
            
            case NumberSpriteType.GREEN_SMALL:

                return listNumberGreenSmall[_sNum];

            case NumberSpriteType.GREEN_BIG:

                    return listNumberGreenBig[_sNum];

            case NumberSpriteType.ORANGE_BIG:
                
                return listNumberOrangeBig[_sNum];
                
            case NumberSpriteType.ORANGE_SMALL:
                
                return listNumberOrangeSmall[_sNum];
                
            case NumberSpriteType.SILVER_BIG:
                
                return listNumberSilverBig[_sNum];
                
            case NumberSpriteType.ORANGE_SHOP:
                
                return listNumberOrangeShop[_sNum];
                
            case NumberSpriteType.ORANGE_LIGHT:
                
                return listNumberOrangeLight[_sNum];
                
            case NumberSpriteType.BLUE_BIG:
                
                return listNumberBlueBig[_sNum];
                
            default:
                return null;

        }
    }
}
