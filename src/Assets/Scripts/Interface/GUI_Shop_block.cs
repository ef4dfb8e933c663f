/*
 * Holds one shop offer's view. It sets the pack amount and price texts and shows a stock badge
 * made of up to two digit sprites followed by the stock_proc image.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Shop_block : MonoBehaviour {

	public Text pack_count;
	public Text price_count;
	
	public Image stock_n_1;
	public Image stock_n_2;

	public Image stock_proc;

	public GameObject stock_obj;

	public Image sale_img;

	public void SetPrice(string _cnt)
	{
		price_count.text = _cnt;
	}

	public void SetPack(int _cnt)
	{
		pack_count.text = "" + _cnt;
	}
	
	/// <summary>
	/// Zero hides the badge. A value of 5 shows one sprite at x 78 with stock_proc at 106. A value
	/// of 25 shows "2" at 78 and "5" at 97, with stock_proc at 126. Strings of three or more
	/// characters show the badge but leave the digit images unchanged.
	/// </summary>
	public void SetStock(int _num)
	{
		if (_num == 0)
		{
			stock_obj.gameObject.SetActive(false);
		}
		else
		{
			stock_obj.gameObject.SetActive(true);

			string stockenergy = _num.ToString();
			
			if (stockenergy.Length == 1)
			{
				stock_n_1.gameObject.SetActive(true);
				stock_n_2.gameObject.SetActive(false);
				
				stock_n_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(_num, GUIManager.NumberSpriteType.ORANGE_SHOP);
				
				stock_n_1.transform.localPosition = new Vector3(78, 0, 0);
				
				stock_proc.transform.localPosition = new Vector3(106, 0, 0);
			}
			else if (stockenergy.Length == 2)
			{
				string num_1 = stockenergy.Substring(0,1);
				string num_2 = stockenergy.Substring(1,1);

				stock_n_1.gameObject.SetActive(true);
				stock_n_2.gameObject.SetActive(true);
				
				stock_n_1.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_1), GUIManager.NumberSpriteType.ORANGE_SHOP);
				stock_n_2.sprite = GUIManager.s_GUIManager.GetSpriteNum(int.Parse(num_2), GUIManager.NumberSpriteType.ORANGE_SHOP);

				stock_n_1.transform.localPosition = new Vector3(78, 0, 0);
				stock_n_2.transform.localPosition = new Vector3(97, 0, 0);

				stock_proc.transform.localPosition = new Vector3(126, 0, 0);
			}
		}
	}
}
