/*
 * Shows the gold count as up to four SILVER_BIG digit sprites, capped at 9999. Init either shows
 * user_gold at once or starts a coroutine that counts up from last_count_money; both paths save
 * user_gold through SaveGameManager. last_count_money holds the last value fully shown, so the
 * next animated Init starts counting from there.
 */
using UnityEngine;
using System.Collections;

public class GUI_MoneyBar : MonoBehaviour {

	public Animator anim;
	public SpriteRenderer count_en_1;
	public SpriteRenderer count_en_2;
	public SpriteRenderer count_en_3;
	public SpriteRenderer count_en_4;
	public GameObject open_shop_btn;
	int last_count_money;
	public void Init(bool isAnimate, bool _isBottonOpenShow = false){

		if(isAnimate)
		{
			// The count starts from the last value shown, not from zero.
			StartCoroutine(MoneyAnim(last_count_money));
		}
		else
		{
			SetMoney(GameCore.s_GameCore.user_gold);
			last_count_money = GameCore.s_GameCore.user_gold;
		}

		SaveGameManager.s_SaveGameManager.SaveGold(GameCore.s_GameCore.user_gold);


		if(_isBottonOpenShow)
		{
			open_shop_btn.SetActive(true);
		}
		else
		{
			open_shop_btn.SetActive(false);
		}
	}
	
	IEnumerator MoneyAnim(int _tmp){
		// Counts up by one every 0.2 s; for example, 120 to 125 takes five steps, about one
		// second. If gold has fallen, the loop is skipped and the display jumps straight to the
		// new value.
		while(_tmp<GameCore.s_GameCore.user_gold)
		{
			_tmp++;
			SetMoney(_tmp);
			yield return new WaitForSeconds(0.2f);
		}
		SetMoney(GameCore.s_GameCore.user_gold);
		last_count_money=GameCore.s_GameCore.user_gold;
	}

	public void SetMoney (int _num){

		// Values above 9999 are drawn as 9999.
		if(_num >9999)
		{
			_num = 9999;
		}

		// Digits fill the renderers left to right and unused ones are hidden: 307 shows 3, 0 and 7
		// on the first three renderers. Unlike the energy bar, positions are not changed here.
		string tmp_text = _num.ToString();
		Debug.Log("Money: "+tmp_text);
		if(tmp_text.Length ==1)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(false);
			count_en_3.gameObject.SetActive(false);
			count_en_4.gameObject.SetActive(false);
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num,GUIManager.NumberSpriteType.SILVER_BIG);
		}
		else if(tmp_text.Length ==2)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(false);
			count_en_4.gameObject.SetActive(false);
			string num_1 = tmp_text.Substring(0, 1);
			string num_2 = tmp_text.Substring(1, 1);
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1),GUIManager.NumberSpriteType.SILVER_BIG);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2),GUIManager.NumberSpriteType.SILVER_BIG);
		}
		else if(tmp_text.Length ==3)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(true);
			count_en_4.gameObject.SetActive(false);
			string num_1 = tmp_text.Substring(0, 1);
			string num_2 = tmp_text.Substring(1, 1);
			string num_3 = tmp_text.Substring(2, 1);
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1),GUIManager.NumberSpriteType.SILVER_BIG);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2),GUIManager.NumberSpriteType.SILVER_BIG);
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3),GUIManager.NumberSpriteType.SILVER_BIG);
		}
		else if(tmp_text.Length ==4)
		{
			count_en_1.gameObject.SetActive(true);
			count_en_2.gameObject.SetActive(true);
			count_en_3.gameObject.SetActive(true);
			count_en_4.gameObject.SetActive(true);
			string num_1 = tmp_text.Substring(0, 1);
			string num_2 = tmp_text.Substring(1, 1);
			string num_3 = tmp_text.Substring(2, 1);
			string num_4 = tmp_text.Substring(3, 1);
			count_en_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1),GUIManager.NumberSpriteType.SILVER_BIG);
			count_en_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2),GUIManager.NumberSpriteType.SILVER_BIG);
			count_en_3.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_3),GUIManager.NumberSpriteType.SILVER_BIG);
			count_en_4.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_4),GUIManager.NumberSpriteType.SILVER_BIG);
		}
	}

}
