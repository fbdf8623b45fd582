using UnityEngine;
using System;

// rootview_Treasure > Root > view_Upgrade : shown while the tavern (treasure hall) is below level 1.
// Price and time of the next level from DB TreasureHallGrade (columns as TownHall: type_price, price, buildtime);
// Tavern shows btn_UpgradeComplete when the time is up.
public class view_TreasureUpgrading : MonoBehaviour
{
	private Tavern m_Tavern;
	private CostType m_CostType;
	private int m_Price;

	public void Show()
	{
		m_Tavern = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "Tavern").GetComponent<Tavern>();

		SQLiteQuery qr_Grade = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TreasureHallGrade", string.Format("lv={0}", m_Tavern.prop_Level + 1), false, "type_price", "price", "buildtime");
		qr_Grade.Step();
		m_CostType = qr_Grade.GetString("type_price").ToLower().Equals("coin") ? CostType.COIN : CostType.CASH;
		m_Price = qr_Grade.GetInteger("price");
		ObjectFinder.Seek(gameObject, "lbl_time").GetComponent<UILabel>().text = qr_Grade.GetString("buildtime");
		qr_Grade.Release();

		GameObject btn_Upgrade = ObjectFinder.Seek(gameObject, "[btn_upgrade]");
		Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(btn_Upgrade, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CURRENCY, m_CostType == CostType.COIN ? 1 : 2);
		ObjectFinder.Seek(btn_Upgrade, "lbl_value").GetComponent<UILabel>().text = m_Price.ToString("#,##0");
		btn_Upgrade.SetActive(!m_Tavern.prop_Upgrading);

		gameObject.SetActive(true);
	}

	void Update()
	{
		if (m_Tavern != null && m_Tavern.prop_Upgrading)
		{
			ObjectFinder.Seek(gameObject, "lbl_time").GetComponent<UILabel>().text = TimeToString.SecToString(Math.Max(0, (int)(m_Tavern.prop_UpgradeEndTime - DateTime.Now).TotalSeconds));
		}
	}
}
