/*
 * Shows a basic factory's name and its waiting product count. Hide undoes what opening changed: it
 * turns the VUI off, re-enables the quest button, clears the zooming flag and reactivates the
 * button on the map object named BasicFactory_{uid}.
 */
using UnityEngine;

// the star factory's window (UI/rootview_BasicFactory): which factory, how many products wait
public class rootview_BasicFactory : View
{
	/// <summary>
	/// Kept from OpenBasicFactory because Hide needs it to find the map object.
	/// </summary>
	int m_Uid;

	public void OpenBasicFactory(int arg_Uid, int arg_Count)
	{
		m_Uid = arg_Uid;
		Show();
		MapManager.EnableQuestButton(false, true);
		ObjectFinder.Seek(gameObject, "lbl_name").GetComponent<UILabel>().text = DBWrapper.GetBasicFactoryName(arg_Uid);
		// The #,##0 format groups thousands, so 1234 shows as 1,234.
		ObjectFinder.Seek(gameObject, "[count]", "lbl_value").GetComponent<UILabel>().text = arg_Count.ToString("#,##0");
	}

	public override void Hide()
	{
		VirtualUI.SetBasicFactoryVUI(false);
		MapManager.EnableQuestButton(true, true);
		GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_status_Zooming = false;
		GameObject factory = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "BasicFactories", string.Format("BasicFactory_{0}", m_Uid));
		factory.GetComponent<BasicFactory>().ActiveButton(true);
		base.Hide();
	}
}
