/*
 * Lists the wandering merchant's trade quests and completes them with the server. Initialize finds
 * the merchant object on the map, and Refresh and the reply handler both rely on it, so Initialize
 * must run before Show. Show and OnClick_List switch to the list view and rebuild the rows from
 * m_UidList. OnClick_Row opens one quest in the detail popup. OnClick_Complete sends the quest's
 * materials and rewards, read from MerchantWandererQuestList. A successful reply uses up the
 * materials, adds the rewards, drops the quest from the merchant's list and goes back to the list.
 */
using System.Collections.Generic;
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

// the wandering merchant's window (UI/rootview_WanderingMerchant): his trade quests (WanderingMerchant.m_UidList), one opened in Root/innerpopup_MerchantQuestDetail
public class rootview_WanderingMerchant : View
{
	WanderingMerchant m_Merchant;

	public override void Initialize(bool arg_ApplySub = false)
	{
		m_Merchant = ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Buildings", "WanderingMerchant").GetComponent<WanderingMerchant>();
	}

	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
		OnClick_List();
	}

	// one row per quest: its message; the row's name is the quest uid
	public override void Refresh()
	{
		// A null uid list shows no rows instead of throwing.
		List<int> uids = m_Merchant.m_UidList ?? new List<int>();
		Transform list = ObjectFinder.Seek(gameObject, "Root", "view_List").transform;
		for (int i = 0; i < list.childCount; ++i)
		{
			GameObject row = list.GetChild(i).gameObject;
			// Rows past the quest count are hidden: with three quests and five rows, the last two
			// are hidden.
			row.SetActive(i < uids.Count);
			if (i >= uids.Count)
				continue;
			row.name = uids[i].ToString();
			// Rows are reused on every Refresh, so the old click delegate is cleared first;
			// without this, one click would run OnClick_Row once for each earlier refresh.
			row.GetComponent<UIButton>().onClick.Clear();
			row.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate { OnClick_Row(row); }));
			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererQuestList", string.Format("uid={0}", uids[i]), false, "message");
			qr.Step();
			ObjectFinder.Seek(row, "lbl_Normal").GetComponent<UILabel>().text = qr.GetString("message");
			qr.Release();
		}
	}

	public void OnClick_Row(GameObject arg_Row)
	{
		ObjectFinder.Seek(gameObject, "Root", "view_List").SetActive(false);
		// The row's name, set in Refresh, carries the quest uid.
		ObjectFinder.Seek(gameObject, "Root", "innerpopup_MerchantQuestDetail").GetComponent<innerpopup_MerchantQuestDetail>().Initialize(int.Parse(arg_Row.name));
	}

	public void OnClick_List()
	{
		ObjectFinder.Seek(gameObject, "Root", "innerpopup_MerchantQuestDetail").SetActive(false);
		ObjectFinder.Seek(gameObject, "Root", "view_List").SetActive(true);
		Refresh();
	}

	// hand over the materials of quest arg_Uid for its reward
	public void OnClick_Complete(int arg_Uid)
	{
		MerchantWandererQuestCompleteRequest request = new MerchantWandererQuestCompleteRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.QuestId = arg_Uid;
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererQuestList", string.Format("uid={0}", arg_Uid), false, "*");
		qr.Step();
		// Both the materials used and the reward slots are derived from the quest's local table
		// row, not from the server.
		request.UseTradeItemList = InventoryManager.GetUseResourceItemList(qr);
		request.AcquireRewardStorageSlotList = InventoryManager.GetUserStorageSlotList(qr.GetString("reward_item"));
		qr.Release();
		Undisposables.m_NetworkManager.Send<MerchantWandererQuestCompleteRequest, MerchantWandererQuestCompleteResponse>(request, response_MerchantWandererQuestCompleteResponse);
	}

	void response_MerchantWandererQuestCompleteResponse(BinaryPacket<MerchantWandererQuestCompleteResponse> packet)
	{
		// Any nonzero result leaves the serial, the inventory and the quest list unchanged.
		if (packet.Data.ResultNumber != 0)
			return;
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		foreach (UserItem used in packet.Data.UseTradeItemList)
			InventoryManager.UseResource(used.Id, used.Count);
		foreach (RewardNormalTypeResultUnit unit in packet.Data.RewardUnitList)
			InventoryManager.AddItem(unit);
		m_Merchant.m_UidList.Remove(packet.Data.QuestId);
		UserInfoManager.Refresh();
		OnClick_List();
	}
}
