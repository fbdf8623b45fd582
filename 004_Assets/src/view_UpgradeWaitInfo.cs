/*
 * Displays the town hall's running upgrade: the caller pushes time left, progress rate and
 * instant-complete price through the setters, and IsUpgrading shows this block only while an
 * upgrade runs.
 */
using UnityEngine;

// rootview_TownHall > Root > view_upgrade_progress : remaining time, progress and instant-complete price while the town hall upgrades.
public class view_UpgradeWaitInfo : MonoBehaviour
{
	public void IsUpgrading(bool arg_Upgrading)
	{
		gameObject.SetActive(arg_Upgrading);
	}

	public void UpgradeNowType(CostType arg_Type)
	{
		UISprite img_Icon = ObjectFinder.Seek(gameObject, "[btn_upgrade_now]", "img_icon").GetComponent<UISprite>();
		// Index 1 for coin, 2 for any other cost type.
		Undisposables.m_ResourcePool.SetSprite(img_Icon, AssetResourcePool.AtlasType.CURRENCY, (arg_Type == CostType.COIN) ? 1 : 2);
	}

	public void UpgradeNowPrice(int arg_Price)
	{
		// Thousands separators, e.g. 12345 shows as 12,345.
		ObjectFinder.Seek(gameObject, "[btn_upgrade_now]", "lbl").GetComponent<UILabel>().text = arg_Price.ToString("#,##0");
	}

	public void SetTime(int arg_Sec)
	{
		ObjectFinder.Seek(gameObject, "lbl_time").GetComponent<UILabel>().text = TimeToString.SecToString(arg_Sec);
	}

	public void SetProgress(float arg_Rate)
	{
		ObjectFinder.Seek(gameObject, "[pb]").GetComponent<UIProgressBar>().value = arg_Rate;
	}
}
