/*
 * Writes three given strings (coin time, coin amount and size) into labels found under this object
 * by the paths [info_*], [value], lbl_value.
 */
using UnityEngine;

//Lobby/Settings/Content/dt_cloud_data/view_Information (Information View) Controller
public class view_Information : MonoBehaviour
{
	public void SetCoinTime(string arg_CoinTime)
	{
		ObjectFinder.Seek(gameObject, new string[] { "[info_time]", "[value]", "lbl_value" }).GetComponent<UILabel>().text = arg_CoinTime;
	}

	public void SetCoinAmount(string arg_CoinAmount)
	{
		ObjectFinder.Seek(gameObject, new string[] { "[info_value]", "[value]", "lbl_value" }).GetComponent<UILabel>().text = arg_CoinAmount;
	}

	public void SetSize(string arg_Size)
	{
		ObjectFinder.Seek(gameObject, new string[] { "[info_size]", "[value]", "lbl_value" }).GetComponent<UILabel>().text = arg_Size;
	}
}
