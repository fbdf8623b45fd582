/*
 * Finds each box by name under the UI object on every call, then hands it the message and any
 * callbacks. The one confirm window serves both plain checks and cost confirmations. The toast and
 * reward boxes are switched on before use.
 */
using System.Collections.Generic;
using UnityEngine;

// modal boxes (mbox_Window_Confirm), toasts (mbox_Toast) and the reward box (mbox_Reward), all under UI
public static class MessageBoxManager
{
	public enum Type { CHECK, CONFIRM }

	static GameObject Seek(string arg_Name)
	{
		return ObjectFinder.Seek(GameObject.Find("UI"), arg_Name);
	}

	public static void ShowMessageBox(Type arg_Type, string arg_Message, List<mbox_Window_Confirm.OnEndDelegate> arg_OnEnd = null)
	{
		Seek("mbox_Window_Confirm").GetComponent<mbox_Window_Confirm>().Show(arg_Type, arg_Message, arg_OnEnd);
	}

	/// <summary>
	/// This is a CHECK box with no end callbacks.
	/// </summary>
	public static void ShowSimpleCheckBox(string arg_Message)
	{
		ShowMessageBox(Type.CHECK, arg_Message, null);
	}

	public static void ShowResourceConfirmBox(CostType arg_CostType, string arg_Message, int arg_Cost, List<mbox_Window_Confirm.OnEndDelegate> arg_OnEnd)
	{
		GameObject go = Seek("mbox_Window_Confirm");
		// The cost is shown with thousands separators, e.g. 12500 becomes "12,500".
		go.GetComponent<mbox_Window_Confirm>().Show(Type.CONFIRM, arg_Message, arg_OnEnd, arg_Cost.ToString("#,##0"));
		// The icon is the coin for COIN and the star for any other cost type.
		ObjectFinder.Seek(go, "[cost]", "img_icon").GetComponent<UISprite>().spriteName = arg_CostType == CostType.COIN ? "icon_coin" : "icon_star";
	}

	public static void ShowToastMessageBox(string arg_Message)
	{
		GameObject go = Seek("mbox_Toast");
		go.SetActive(true);
		ObjectFinder.Seek(go, "lbl_desc").GetComponent<UILabel>().text = arg_Message;
	}

	public static mbox_Reward ShowRewardBox()
	{
		GameObject go = Seek("mbox_Reward");
		go.SetActive(true);
		// Callers fill the returned component after it is shown.
		return go.GetComponent<mbox_Reward>();
	}
}
