/*
 * Writes the coin, desire and experience texts into the labels of the three reward cells, as
 * passed by view_HouseQuestDetail.SetReward.
 */
using UnityEngine;

public class view_HouseQuestReward : MonoBehaviour {

	public void SetReward ( string arg_Coin , string arg_Desire , string arg_Exp )
	{
		ObjectFinder.Seek(gameObject, "Cell_Coin" , "lbl_Normal").GetComponent<UILabel>().text = arg_Coin;
		ObjectFinder.Seek(gameObject, "Cell_Desire" , "lbl_Normal").GetComponent<UILabel>().text = arg_Desire;
		ObjectFinder.Seek(gameObject, "Cell_Exp" , "lbl_Normal").GetComponent<UILabel>().text = arg_Exp;
	}
}
