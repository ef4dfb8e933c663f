/*
 * Shows the energy level as a `_Progress` value on four materials, plus up to three green digit
 * sprites, and shows a minutes-and-seconds countdown only in the normal (not full) state. Init
 * reads the player's energy from GameCore, or, in unlimited mode, draws a full bar with the
 * unlimited marker and no count. SetFullEnergyBg and SetNormalEnergyBg switch between the two
 * background states and show or hide the timer digits. Digit sprites come from
 * GUIManager.GetSpriteNum: GREEN_SMALL for the count and ORANGE_LIGHT for the timer.
 */
using UnityEngine;

public class GUI_EnergyBar : MonoBehaviour {

	public Animator anim;


	public SpriteRenderer energy_bg;
	public Sprite normal_energy_bg;
	public Sprite full_energy_bg;
	public SpriteRenderer energy_min_1;
	public SpriteRenderer energy_min_2;
	public SpriteRenderer energy_sec_1;
	public SpriteRenderer energy_sec_2;
	public SpriteRenderer energy_time_dot;
	public SpriteRenderer count_en_1;
	public SpriteRenderer count_en_2;
	public SpriteRenderer count_en_3;
	public MeshRenderer bubble_mesh;
	public MeshRenderer fog_back_mesh;
	public MeshRenderer fog_front_mesh;
	public MeshRenderer energy_mesh;
	public GameObject open_shop_btn;
	public GameObject unlim_energy_obj;

	/// <summary>
	/// Works with isNormalEnergyInit as a two-state guard. Both start false, so the first call of
	/// either SetFullEnergyBg or SetNormalEnergyBg applies its changes. Further calls for the state
	/// already shown do nothing until the other state is set.
	/// </summary>
	public bool isFullEnergyInit;
	bool isNormalEnergyInit;
	public void Init(bool _isBottonOpenShow = false){

		// Any non-zero user_unlim_energy counts as unlimited: the bar is drawn at 100 with the
		// unlimited marker instead of a count.
		if(GameCore.s_GameCore.user_unlim_energy ==0)
		{
			unlim_energy_obj.SetActive(false);
			SetEnergy(GameCore.s_GameCore.user_energy);
		}
		else
		{
			SetEnergy(100);
			unlim_energy_obj.SetActive(true);
			// SetEnergy(100) has just made all three count digits visible, so hiding them has to
			// come after that call.
			count_en_1.gameObject.SetActive(false);
			count_en_2.gameObject.SetActive(false);
			count_en_3.gameObject.SetActive(false);
			SetFullEnergyBg();
		}
		
		// The shop button is shown only when the caller asks for it; the default is hidden.
		if(_isBottonOpenShow)
		{
			open_shop_btn.SetActive(true);
		}
		else
		{
			open_shop_btn.SetActive(false);
		}
	}


	

	
	public void OpenShop(){
		GUI_Manager.GetInstance().OpenWindow(GUI_Manager.WindowType.Shop);
		GUI_Shop.GetInstance().InitEnergy();
	}

	public void SetFullEnergyBg(){
		if(!isFullEnergyInit)
		{
			isFullEnergyInit = true;
			isNormalEnergyInit = false;
			// The full state hides the minute and second digits and the dot between them;
			// SetNormalEnergyBg turns them back on.
			energy_min_1.gameObject.SetActive(false);
			energy_min_2.gameObject.SetActive(false);
			energy_sec_1.gameObject.SetActive(false);
			energy_sec_2.gameObject.SetActive(false);
			energy_time_dot.gameObject.SetActive(false);
			energy_bg.sprite = full_energy_bg;
		}

	}

	public void SetNormalEnergyBg(){
		if(!isNormalEnergyInit)
		{
			isNormalEnergyInit = true;
			isFullEnergyInit = false;
			energy_min_1.gameObject.SetActive(true);
			energy_min_2.gameObject.SetActive(true);
			energy_sec_1.gameObject.SetActive(true);
			energy_sec_2.gameObject.SetActive(true);
			energy_time_dot.gameObject.SetActive(true);
			energy_bg.sprite = normal_energy_bg;
		}
	}
	/// <summary>
	/// Clamps to 0..100 and feeds the same fraction to all four materials. For example, 45 gives
	/// 0.45, and 130 is drawn as 100 (1.0).
	/// </summary>
	public void SetEnergy (int _num){
		if(_num<0)
		{
			_num = 0;
		}
		if(_num>100){
			_num = 100;
		}
		bubble_mesh.material.SetFloat("_Progress",_num/100f);
		fog_back_mesh.material.SetFloat("_Progress",_num/100f);
		fog_front_mesh.material.SetFloat("_Progress",_num/100f);
		energy_mesh.material.SetFloat("_Progress",_num/100f);

		// The count is split into decimal digits left to right and centred. One digit sits at x 0;
		// two sit at ±0.11 (45 shows 4 then 5); three sit at -0.193, 0 and 0.193, which after
		// clamping only happens for 100.
		string tmp_text = _num.ToString();
		if(tmp_text.Length ==1)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(false);
			count_en_3.gameObject.SetActive(false);
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num,GUIManager.NumberSpriteType.GREEN_SMALL);
			count_en_1.transform.localPosition = new Vector3(0f,0f,0f);
		}
		else if(tmp_text.Length ==2)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(false);
			string num_1 = tmp_text.Substring(0, 1);
			string num_2 = tmp_text.Substring(1, 1);
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1),GUIManager.NumberSpriteType.GREEN_SMALL);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2),GUIManager.NumberSpriteType.GREEN_SMALL);
			count_en_1.transform.localPosition = new Vector3(-0.11f,0f,0f);
			count_en_2.transform.localPosition = new Vector3(0.11f,0f,0f);
			
		}
		else if(tmp_text.Length ==3)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(true);
			string num_1 = tmp_text.Substring(0, 1);
			string num_2 = tmp_text.Substring(1, 1);
			string num_3 = tmp_text.Substring(2, 1);
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1),GUIManager.NumberSpriteType.GREEN_SMALL);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2),GUIManager.NumberSpriteType.GREEN_SMALL);
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3),GUIManager.NumberSpriteType.GREEN_SMALL);
			count_en_1.transform.localPosition = new Vector3(-0.193f,0f,0f);
			count_en_2.transform.localPosition = new Vector3(0f,0f,0f);
			count_en_3.transform.localPosition = new Vector3(0.193f,0f,0f);
			
		}
	}

	/// <summary>
	/// Draws a two-digit field. A one-digit value gets a leading zero (7 shows 0 and 7), and a
	/// two-digit value splits into tens and units (42 shows 4 and 2).
	/// </summary>
	public void SetMinute(int _num){

		string tmp_text = _num.ToString();
		string num_1 = "0";
		string num_2 = "0";
		if(tmp_text.Length ==2)
		{
			num_1 = tmp_text.Substring(0, 1);
			num_2 = tmp_text.Substring(1, 1);
		}
		else
		{
			num_2 = tmp_text;
		}
		energy_min_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1),GUIManager.NumberSpriteType.ORANGE_LIGHT);
		energy_min_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2),GUIManager.NumberSpriteType.ORANGE_LIGHT);
		
	}

	/// <summary>
	/// Uses the same two-digit padding as SetMinute, written to the seconds renderers.
	/// </summary>
	public void SetSecond(int _num){

		string tmp_text = _num.ToString();
		string num_1 = "0";
		string num_2 = "0";
		if(tmp_text.Length ==2)
		{
			num_1 = tmp_text.Substring(0, 1);
			num_2 = tmp_text.Substring(1, 1);
		}
		else
		{
			num_2 = tmp_text;
		}
		energy_sec_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1),GUIManager.NumberSpriteType.ORANGE_LIGHT);
		energy_sec_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2),GUIManager.NumberSpriteType.ORANGE_LIGHT);
	}
	
}
