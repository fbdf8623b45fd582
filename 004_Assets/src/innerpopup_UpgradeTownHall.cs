using UnityEngine;

// rootview_TownHall > Root > view_upgrade : what the next level brings and its price; confirming starts the upgrade.
public class innerpopup_UpgradeTownHall : MonoBehaviour
{
	public void Show(int arg_Level)
	{
		gameObject.SetActive(true);
		ObjectFinder.Seek(gameObject, "view_TownhallInfo").GetComponent<view_TownhallInfo>().Show(arg_Level);
	}

	public void Onclick_Upgrade()
	{
		// The popup hides itself first, so it is closed before the rootview starts the upgrade.
		Hide();
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_TownHall").GetComponent<rootview_TownHall>().Upgrade();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
