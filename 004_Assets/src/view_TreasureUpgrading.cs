/*
 * Shows the price and build time of the tavern's next level and starts its upgrade. Show finds the
 * Tavern under Viewport and reads the TreasureHallGrade row for its level plus one into m_CostType
 * and m_Price, which Onclick_Upgrade checks and sends. While the tavern upgrades, Update replaces
 * the build time text with a countdown. When the server accepts the start, the response copies its
 * state onto the Tavern and hides rootview_Treasure.
 */
using UnityEngine;
using System;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using OwlLibForUnity.Network.Packet;

// rootview_Treasure > Root > view_Upgrade : shown while the tavern (treasure hall) is below level 1.
// Price and time of the next level from DB TreasureHallGrade (columns as TownHall: type_price, price, buildtime);
// Onclick_Upgrade sends TreasureHallUpgradeStartRequest. Tavern shows btn_UpgradeComplete when the time is up.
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
		// Any type_price other than "coin", in any letter case, is priced in CASH.
		m_CostType = qr_Grade.GetString("type_price").ToLower().Equals("coin") ? CostType.COIN : CostType.CASH;
		m_Price = qr_Grade.GetInteger("price");
		// The raw buildtime text stays until Update overwrites it with the time left during an
		// upgrade.
		ObjectFinder.Seek(gameObject, "lbl_time").GetComponent<UILabel>().text = qr_Grade.GetString("buildtime");
		qr_Grade.Release();

		GameObject btn_Upgrade = ObjectFinder.Seek(gameObject, "[btn_upgrade]");
		// Currency atlas index 1 for coin, 2 for any other cost type.
		Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(btn_Upgrade, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CURRENCY, m_CostType == CostType.COIN ? 1 : 2);
		ObjectFinder.Seek(btn_Upgrade, "lbl_value").GetComponent<UILabel>().text = m_Price.ToString("#,##0");
		// Hidden while an upgrade runs, so no second start can be sent from this view.
		btn_Upgrade.SetActive(!m_Tavern.prop_Upgrading);

		gameObject.SetActive(true);
	}

	void Update()
	{
		if (m_Tavern != null && m_Tavern.prop_Upgrading)
		{
			// Clamped at zero so an overdue end time shows 0 rather than a negative count.
			ObjectFinder.Seek(gameObject, "lbl_time").GetComponent<UILabel>().text = TimeToString.SecToString(Math.Max(0, (int)(m_Tavern.prop_UpgradeEndTime - DateTime.Now).TotalSeconds));
		}
	}

	public void Onclick_Upgrade()
	{
		if (!UserInfoManager.CheckCurrencyEnough(m_CostType, m_Price))
		{
			return;
		}

		TreasureHallUpgradeStartRequest request = new TreasureHallUpgradeStartRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.CurrentTreasureHallLevel = m_Tavern.prop_Level;
		request.TargetTreasureHallLevel = m_Tavern.prop_Level + 1;
		request.CurrentCash = UserInfoManager.prop_Cash;
		request.CurrentCoin = UserInfoManager.prop_Coin;
		request.UseCurrency = new UserCost(m_CostType == CostType.COIN ? VELROVIK.CostTypes.COIN : VELROVIK.CostTypes.CASH, m_Price);

		Undisposables.m_NetworkManager.Send<TreasureHallUpgradeStartRequest, TreasureHallUpgradeStartResponse>(request, response_TreasureHallUpgradeStartResponse);
	}

	public void response_TreasureHallUpgradeStartResponse(BinaryPacket<TreasureHallUpgradeStartResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			bh_deco_Normal.SetCurrency(packet.Data.ChangedCurrency);

			m_Tavern.prop_Upgrading = packet.Data.TreasureHall.IsUpgrading;
			// The end time is rebuilt from the server's time left against the local clock, and
			// Update counts down to it.
			m_Tavern.prop_UpgradeEndTime = DateTime.Now + packet.Data.TreasureHall.UpgradeLeftTime;

			NewManager.SetNewIcon(NewManager.Type.TREASURE_UPGRADE, false);

			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Treasure").GetComponent<rootview_Treasure>().Hide();
		}
	}
}
