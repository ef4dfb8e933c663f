/*
 * Sets up one level-select node: it picks the block sprite from the node's state and, for ordinary
 * nodes, draws the level number with up to three digit sprites. A prefab with no number_1 renderer
 * is treated as a boss node. A closed boss node takes its sprite from the level's tier, and any
 * other boss node takes it from the level's boss skin. All sprites come from the menu's
 * level-select GUI through the GUIManager singleton, so that chain must exist before SetNuber is
 * called. The two private helpers each turn one parsed digit into a silver or gold sprite.
 */
using UnityEngine;

public class SelectLevelParams : MonoBehaviour {

	/// <summary>
	/// Every branch of SetNuber hides this icon, whatever the node type.
	/// </summary>
	public GameObject energy_icon;
	public SpriteRenderer blockSprite;
	/// <summary>
	/// number_1 also acts as the mode switch: a node with no number_1 assigned is drawn as a boss
	/// node with no digits.
	/// </summary>
	public SpriteRenderer number_1;
	public SpriteRenderer number_2;
	public SpriteRenderer number_3;

	/// <summary>
	/// _number is the level number as decimal text. The boss path parses all of it, and the digit
	/// path handles lengths 1 to 3. Any other length parses nothing and leaves the digit positions
	/// and sprites unchanged, but number_1 is still shown.
	/// </summary>
	public void SetNuber(string _number, Levels_GUI.TypeLevelNode _typeLevelNode){

		// -1 marks a digit that was not parsed, so the sprite steps below leave that renderer
		// alone.
		int n = -1;
		int n2 = -1;
		int n3 = -1;

		if (number_1 == null) {
			// int.Parse throws FormatException for non-numeric text, so boss nodes need a plain
			// integer string.
			int lvl = int.Parse (_number);
			if (_typeLevelNode == Levels_GUI.TypeLevelNode.CLOSE) {

				// Closed boss nodes are tiered by level number alone: 79 is iron, 80 to 139 is
				// bronze, 140 to 189 is silver, and 190 and above is gold.
				if (lvl < 80) {
					blockSprite.sprite = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.iron_boss_close;
				} else if (lvl < 140) {
					blockSprite.sprite = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.bronza_boss_close;
				} else if (lvl < 190) {
					blockSprite.sprite = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_boss_close;
				} else {
					blockSprite.sprite = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_boss_close;
				}
				energy_icon.SetActive(false);

			} else {
				// Boss nodes that are not closed take their look from the level's boss skin
				// instead of the tier.
				Level curLevelIncome = LevelManager.s_LevelManager.GetLevel(lvl);
				Sprite sprActive = null;
				Sprite sprPassive = null;

				// A skin that matches none of the ten checks leaves both sprites null; the block
				// then gets a null sprite and draws nothing.
				if (curLevelIncome.skinBoss == Level.SkinsBoss.PUMPKIN) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.pumpkin_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.pumpkin_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.PUMPKIN_Z) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.pumpkin_zombie_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.pumpkin_zombie_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.GHOST_E) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.ghost_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.ghost_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.DRAKULA_L) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.dracula_l_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.dracula_l_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.GOLEM) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.golem_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.golem_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.LAMBERJAK) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.lamberjak_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.lamberjak_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.MUMMY) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.mummy_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.mummy_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.NEGAR_Z) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.negar_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.negar_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.VAMPIRE) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.vampire_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.vampire_boss_passive;
				} else if (curLevelIncome.skinBoss == Level.SkinsBoss.VEDMA) {
					sprActive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.vedma_boss_active;
					sprPassive = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.vedma_boss_passive;
				}

				// OPEN shows the passive variant, and every other non-closed state, such as
				// COMPLETED, shows the active one.
				if (_typeLevelNode == Levels_GUI.TypeLevelNode.OPEN) {
					blockSprite.sprite = sprPassive;
					energy_icon.SetActive(false);
				} else {
					blockSprite.sprite = sprActive;
					energy_icon.SetActive(false);
				}
			}
			// Returning here keeps the digit code below, which dereferences number_1, from running
			// on a boss node.
			return;
		}
		// It is shown up front because the two- and three-digit branches do not activate it
		// themselves. The final else branch hides it again.
		number_1.gameObject.SetActive(true);
		if (_number.Length == 1) {
			number_1.gameObject.SetActive (true);
			number_2.gameObject.SetActive (false);
			number_3.gameObject.SetActive (false);
			// A single digit is centred; two digits sit at -0.23 and 0.21, and three digits sit at
			// -0.42, 0 and 0.42.
			number_1.gameObject.transform.localPosition = new Vector3(0, 0, 0);
			n = int.Parse(_number);
		} else if (_number.Length == 2) {
			number_3.gameObject.SetActive (false);
			number_2.gameObject.SetActive (true);
			number_1.gameObject.transform.localPosition = new Vector3(-0.23f, 0, 0);
			number_2.gameObject.transform.localPosition = new Vector3(0.21f, 0, 0);
			// Each character is parsed on its own: for 42, n is 4 and n2 is 2, and number_3 stays
			// hidden.
			n = int.Parse(_number.Substring(0, 1));
			n2 = int.Parse(_number.Substring(1, 1));
		} else if (_number.Length == 3) {
			number_3.gameObject.SetActive (true);
			number_2.gameObject.SetActive (true);
			number_1.gameObject.transform.localPosition = new Vector3(-0.42f, 0, 0);
			number_2.gameObject.transform.localPosition = new Vector3(0, 0, 0);
			number_3.gameObject.transform.localPosition = new Vector3(0.42f, 0, 0);
			n = int.Parse(_number.Substring(0, 1));
			n2 = int.Parse(_number.Substring(1, 1));
			n3 = int.Parse(_number.Substring(2, 1));
		}

		// Open nodes use silver digits and completed nodes use gold digits, each with its matching
		// block sprite.
		if (_typeLevelNode == Levels_GUI.TypeLevelNode.OPEN) {
			if(n != -1){
				number_1.sprite = getSilverFromNumber(n);
			}
			if(n2 != -1){
				number_2.sprite = getSilverFromNumber(n2);
			}
			if(n3 != -1){
				number_3.sprite = getSilverFromNumber(n3);
			}
			blockSprite.sprite = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.block_open;
			energy_icon.SetActive(false);
		}else if (_typeLevelNode == Levels_GUI.TypeLevelNode.COMPLETED){
			if(n != -1){
				number_1.sprite = getGoldFromNumber(n);
			}
			if(n2 != -1){
				number_2.sprite = getGoldFromNumber(n2);
			}
			if(n3 != -1){
				number_3.sprite = getGoldFromNumber(n3);
			}
			blockSprite.sprite = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.block_complete;
			energy_icon.SetActive(false);

		}else{
			// Any other type, including CLOSE, hides all the digits, so a locked node shows no
			// number.
			number_1.gameObject.SetActive(false);
			number_2.gameObject.SetActive(false);
			number_3.gameObject.SetActive(false);
			blockSprite.sprite = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.block_close;
			energy_icon.SetActive(false);
		}
	}


	/// <summary>
	/// Maps 1 to 9 to their silver sprites; 0 and any value outside 1 to 9 fall through to
	/// silver_0. Callers pass only parsed digits, never the -1 marker.
	/// </summary>
	private Sprite getSilverFromNumber(int _num){
		Sprite res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_0;
		if(_num == 1){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_1;
		}  else if(_num == 2){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_2;
		} else if(_num == 3){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_3;
		} else if(_num == 4){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_4;
		} else if(_num == 5){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_5;
		} else if(_num == 6){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_6;
		} else if(_num == 7){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_7;
		} else if(_num == 8){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_8;
		} else if(_num == 9){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.silver_9;
		}
		return res;
	}

	/// <summary>
	/// Gold counterpart with the same rule: 7 gives gold_7, and 0 stays gold_0.
	/// </summary>
	private Sprite getGoldFromNumber(int _num){
		Sprite res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_0;
		if(_num == 1){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_1;
		}  else if(_num == 2){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_2;
		} else if(_num == 3){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_3;
		} else if(_num == 4){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_4;
		} else if(_num == 5){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_5;
		} else if(_num == 6){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_6;
		} else if(_num == 7){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_7;
		} else if(_num == 8){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_8;
		} else if(_num == 9){
			res = GUIManager.s_GUIManager.mc_MenuGUI.mc_Menu_Level_Select_GUI.gold_9;
		}
		return res;
	}
}
