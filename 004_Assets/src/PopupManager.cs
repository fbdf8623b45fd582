/*
 * Instantiates the popup_Seller prefab from Resources under the UI object, activates it, and hands
 * it the seller type, item uid and a callback that receives the result, uid, count and price.
 */
using UnityEngine;

public class PopupManager
{
	public enum SellerType
	{
		DECO,
		TILE
	}

	public delegate void delegate_popup_Seller(bool arg_Result, int arg_UID, int Count, int Price);

	public PopupManager()
	{
	}

	public static void showpopup_Seller(SellerType arg_SellerType, int arg_UID, delegate_popup_Seller arg_ResponseDelegate)
	{
		GameObject new_Object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Popups/popup_Seller"));
		new_Object.transform.SetParent(GameObject.Find("UI").transform);
		new_Object.SetActive(true);

		new_Object.GetComponent<popup_Seller>().Initialize(arg_SellerType, arg_UID, arg_ResponseDelegate);
	}
}
