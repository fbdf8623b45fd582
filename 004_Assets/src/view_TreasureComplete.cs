/*
 * Presents a finished treasure expedition and claims its rewards. Show stores the TreasureInfo,
 * initializes on first use, registers the ESC closer, and fills the area image, the title and up
 * to four reward cells. Onpopup_RetrieveExplore turns the non-empty event results into storage
 * slots, checks inventory room and sends a completion request. On a zero result, the response
 * handler stores the new transaction serial, adds the items, refreshes user info, the treasure and
 * the root view, and then hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;

public class view_TreasureComplete : MonoBehaviour
{
	private AssetResourcePool m_ResourcePool;

	private TreasureInfo m_Info;
	private rootview_Treasure m_Rootview;

	private bool m_Initialized;

	public void Initialize()
	{
		m_Initialized = true;

		m_ResourcePool = Undisposables.m_ResourcePool;
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Treasure").GetComponent<rootview_Treasure>();
	}

	public void Show(TreasureInfo arg_Info)
	{
		// Hide removes this registration again, pairing each Show with one Hide.
		ESCWindowCloser.Register(gameObject, Hide);
		
		if (!m_Initialized)
		{
			Initialize();
		}

		m_Info = arg_Info;

		UISprite img_Area = ObjectFinder.Seek(gameObject, "img_area").GetComponent<UISprite>();
		m_ResourcePool.SetSprite(img_Area, AssetResourcePool.AtlasType.TREASURE_IMG, m_Info.m_Uid);

		gameObject.SetActive(true);
		SetTitle();
		SetItem();
	}
	public void Hide()
	{
		ESCWindowCloser.Remove(Hide);
		gameObject.SetActive(false);
	}

	private void SetTitle()
	{
		UILabel lbl_Title = ObjectFinder.Seek(gameObject, "[group_title]", "lbl_desc").GetComponent<UILabel>();
		lbl_Title.text = m_Info.m_Title;
	}
	private void SetItem()
	{
		Transform reward_List = ObjectFinder.Seek(gameObject, "[group_reward]", "[reward_list]").transform;

		// Results whose item type is NONE are skipped, so cell positions depend only on real
		// rewards.
		List<TreasureEventInfo> treasures = new List<TreasureEventInfo>();
		foreach (TreasureEventInfo treasure in m_Info.m_list_EventResult)
		{
			if (treasure.m_ItemType != VELROVIK.RewardTypes.NONE)
				treasures.Add(treasure);
		}

		// Cells are 100 units apart and the row is centred. With 4 rewards, startX is -150 and the
		// cells sit at -150 to 150; with 2 rewards, it is -50 and the cells sit at -50 and 50.
		float startX = -150 + (50 * (4 - treasures.Count));

		for (int i = 0; i < 4; ++i)
		{
			GameObject frame_Cell = reward_List.GetChild(i).gameObject;

			frame_Cell.transform.localPosition = new Vector2(startX + (100 * i), 0);

			// All four slots are repositioned, but only the first treasures.Count of them are
			// shown and filled.
			frame_Cell.SetActive(i < treasures.Count);

			if (i < treasures.Count)
			{
				UISprite img_Cell = ((Transform)frame_Cell.transform.FindChild("img_item_icon")).GetComponent<UISprite>();
				m_ResourcePool.SetSprite(img_Cell, treasures[i].m_ItemType, treasures[i].m_ItemUid);
				
				UILabel lbl_Cell = frame_Cell.transform.FindChild("[value]").FindChild("lbl_value").GetComponent<UILabel>();
				lbl_Cell.text = treasures[i].m_ItemCount.ToString();
			}
		}
	}

	public void Onpopup_RetrieveExplore()
	{
		TreasureCompleteRequest request = new TreasureCompleteRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.TreasureId = m_Info.m_Uid;

		List<UserStorageSlot> RewardSlotList = new List<UserStorageSlot>();
		// This uses the same NONE filter as SetItem, so the request claims exactly the rewards on
		// display.
		foreach (TreasureEventInfo Item in m_Info.m_list_EventResult)
		{
			if (Item.m_ItemType != VELROVIK.RewardTypes.NONE)
			{
				UserStorageSlot Slot = new UserStorageSlot();
				Slot.StorageType = VELROVIK.CustomEnumFunction.GetStorageSlotType(Item.m_ItemType);
				Slot.StorageSlotKey = Item.m_SlotKey;
				Slot.Id = Item.m_ItemUid;
				Slot.Count = Item.m_ItemCount;
				
				RewardSlotList.Add(Slot);
			}
		}
		
		// When the rewards do not fit in the inventory, no request is sent and the popup stays
		// open.
		if (!InventoryManager.CheckRewardInventoryAvailable(RewardSlotList)) return;
		request.AcquireRewardStorageSlotList = RewardSlotList;
		
		Undisposables.m_NetworkManager.Send<TreasureCompleteRequest, TreasureCompleteResponse>(
			request, response_TreasureCompleteResponse);
	}
	
	public void response_TreasureCompleteResponse(BinaryPacket<TreasureCompleteResponse> packet)
	{
		// Only ResultNumber 0 changes state; any other result leaves the popup and local data as
		// they were.
		if (packet.Data.ResultNumber == 0)
		{
			// The response's serial replaces the stored one, so the next request sends it.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			foreach (var reward in packet.Data.RewardUnitList)
			{
				InventoryManager.AddItem(reward.AcquireRewardSlot);
			}

			UserInfoManager.Refresh();
			m_Info.RetrieveExplore();
			m_Rootview.Refresh();
			Hide();
		}
		else
		{
			
		}
	}
}
