/*
 * One row of the mailbox list. SetInfo keeps the SystemGift and fills in the message, sender, item
 * icon and count, new mark and storage time. Onclick_Acquire builds a request for the gift, stops
 * if the inventory check fails, and otherwise sends the request and blocks the scene. On result 0,
 * the response callback stores the new transaction serial, adds the item, refreshes user info,
 * unblocks the scene and asks rootview_Mailbox to reload. SetInfo must run before Onclick_Acquire,
 * which reads m_Gift.
 */
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using System;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;

/// <summary>
/// mail Unit
/// </summary>
public class view_MailListUnit : MonoBehaviour 
{
	private AssetResourcePool m_ResourcePool;
	private SystemGift m_Gift;
	/// <summary>
	/// Set only by SetIsNew when arg_CheckNew is true, and read through prop_IsNew.
	/// </summary>
	private bool m_IsNew = false;
	public bool prop_IsNew{get{return m_IsNew;}}

	#region SetInfo

	public void SetInfo(SystemGift arg_Info, bool arg_CheckNew)
	{
		m_Gift = arg_Info;

		// Cached here because SetText and SetItem both set sprites through the pool.
		m_ResourcePool = Undisposables.m_ResourcePool;

		SetText(m_Gift.Message);
		SetItem(m_Gift.RewardType, m_Gift.ItemId, m_Gift.ItemCount);
		SetIsNew(m_Gift.GiftKey, arg_CheckNew);
		SetSenderName(m_Gift.SenderName);
		SetExpireText();
	}

	public void SetEnabled(bool arg_Enabled)
	{
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled" }).SetActive(arg_Enabled);
		ObjectFinder.Seek(gameObject, new string[] { "view_Disabled" }).SetActive(!arg_Enabled);
	}

	#endregion

	#region Click Callback

	public void Onclick_Acquire()
	{
		SystemGiftGetItemRequest v_Request = new SystemGiftGetItemRequest();
		// Each request carries the current transaction serial, and a successful response replaces
		// it with the serial the server returns.
		v_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		v_Request.GiftKey = m_Gift.GiftKey;
		v_Request.AcquireRewardStorageSlot = new UserStorageSlot();
		v_Request.AcquireRewardStorageSlot.StorageType = CustomEnumFunction.RewardTypeToStorageType(m_Gift.RewardType);
		v_Request.AcquireRewardStorageSlot.Id = m_Gift.ItemId;
		v_Request.AcquireRewardStorageSlot.Count = m_Gift.ItemCount;
		v_Request.AcquireRewardStorageSlot.StorageSlotKey = InventoryManager.GetUserStorageSlot(m_Gift.RewardType, m_Gift.ItemId);
		
		// 인벤토리가 풀인지 확인, 불필요하면 return
		if (InventoryManager.CheckRewardInventoryAvailable(m_Gift.RewardType, m_Gift.ItemCount) == false)
		{ return; }

		// The inventory check runs before this send, so when it fails nothing is sent and the
		// scene is not blocked.
		Undisposables.m_NetworkManager.Send<SystemGiftGetItemRequest, SystemGiftGetItemResponse>(v_Request, response_SystemGiftGetItemResponse);
		// UnblockScene is called in the success branch of response_SystemGiftGetItemResponse.
		LoadingIndicator.BlockScene();
	}
	
	#endregion

	#region Callback

	public void response_SystemGiftGetItemResponse(BinaryPacket<SystemGiftGetItemResponse> packet)
	{
		// 성공 했다면 리스트를 갱신한다.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			InventoryManager.AddItem(packet.Data.RewardNormalTypeResultUnit);
			// userinfo refresh (currency)
			UserInfoManager.Refresh();
			
			LoadingIndicator.UnblockScene();
			
			// send refresh request
			ObjectFinder.Seek(GameObject.Find("UI"), new string[]{"rootview_Mailbox"}).GetComponent<rootview_Mailbox>().RefreshMail(true);
		}
		else
		{
		}
	}
	
	#endregion

	#region Private Functions

	private void SetText(string arg_Text)
	{
		// Text
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Message", "lbl_Normal" }).GetComponent<UILabel>().text = arg_Text;

		// Icon
		UISprite v_image = ObjectFinder.Seek(gameObject, new string[]{"view_Enabled", "view_Message", "view_Face", "face_img"}).GetComponent<UISprite>();
		// The face icon uses id 0 of the MAND_FACE atlas for every gift.
		m_ResourcePool.SetSprite(v_image, AssetResourcePool.AtlasType.MAND_FACE, 0);
	}

	/// <summary>
	/// Visibility by type: NONE hides the resource, consumable and count views and disables the
	/// button. CONSUMABLE shows only the consumable view. Any other type shows only the resource
	/// view. The count is grouped, so 12345 shows as 12,345.
	/// </summary>
	private void SetItem(RewardTypes arg_Type, int arg_Id, int arg_Count)
	{
		// button enable, disable
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item" }).GetComponent<UIButton>().enabled = (arg_Type == RewardTypes.NONE) ? false : true;
		// 리워드가 아닌 아이템의 인터페이스 조정. Resource 바인딩.
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item", "view_Resource" }).SetActive((arg_Type == RewardTypes.NONE || arg_Type == RewardTypes.CONSUMABLE) ? false : true);
		// 인터페이스 조정, Consumable 바인딩.
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item", "view_Consumable" }).SetActive((arg_Type == RewardTypes.NONE || arg_Type != RewardTypes.CONSUMABLE) ? false : true);
		// 수량 텍스트를 제거한다.
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item", "lbl_Background" }).SetActive((arg_Type == RewardTypes.NONE) ? false : true);
		// 수량 텍스트 표기
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item", "lbl_Background", "lbl_Normal" }).GetComponent<UILabel>().text = arg_Count.ToString("#,##0");
		
		// 아이콘 바인딩
		if (arg_Type == RewardTypes.CONSUMABLE)
		{
			// 소비성 아이템 아이콘 바인딩.
			GameObject v_ConsumableIcon = ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item", "view_Consumable" });
			// Reads the ConsumableItem row whose uid is the item id. The image name is split on
			// '_', and its first part decides whether a mandrake face is shown.
			SQLiteQuery v_query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", arg_Id), false, "*");
			v_query.Step();
			string[] v_image = v_query.GetString("image").Split('_');
			
			m_ResourcePool.SetSprite(ObjectFinder.Seek(v_ConsumableIcon, new string[] { "img_icon" }).GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, arg_Id);
			GameObject v_MandIcon = ObjectFinder.Seek(v_ConsumableIcon, new string[] { "img_mandface" });
			// Items whose image name starts with specificexp also show the face of the mandrake in
			// enable_mand_id; other items hide that icon.
			if (v_image[0] == "specificexp")
			{
				v_MandIcon.SetActive(true);
				m_ResourcePool.SetSprite(v_MandIcon.GetComponent<UISprite>(), AssetResourcePool.AtlasType.MAND_FACE, v_query.GetInteger("enable_mand_id"));
			}
			else
			{
				v_MandIcon.SetActive(false);
			}
		}
		else
		{
			// 리워드 아이템 아이콘 바인딩.
			UISprite v_Resource = ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item", "view_Resource", "img_Resource" }).GetComponent<UISprite>();
			// Rewards that are not consumables pick their sprite by reward type and id.
			m_ResourcePool.SetSprite(v_Resource, (RewardTypes)arg_Type, arg_Id);
		}
	}

	private void SetSenderName(string arg_Name)
	{
		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Message", "view_Name", "name_txt" }).GetComponent<UILabel>().text = arg_Name;
	}

	/// <summary>
	/// A gift counts as new when PlayerPrefs has no isNew_Gift_&lt;key&gt; entry; for example, key
	/// 42 checks isNew_Gift_42. This method only reads the key. With arg_CheckNew false, the mark
	/// is hidden and m_IsNew keeps its last value.
	/// </summary>
	private void SetIsNew(Int64 arg_Key, bool arg_CheckNew)
	{
		if (arg_CheckNew)
		{
			m_IsNew= false;
			string keyName = string.Format("isNew_Gift_{0}", arg_Key);
			if (PlayerPrefs.HasKey(keyName) == false)
			{
				m_IsNew = true;
			}
			
			ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Message", "img_New" }).SetActive(m_IsNew);
		}
		else
		{
			ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Message", "img_New" }).SetActive(false);
		}
	}

	private void SetExpireText()
	{
		string m_expireText = null;
		// Gifts without expiry show the unlimited text in place of a remaining time.
		if (m_Gift.IsExpire)
		{
			m_expireText = string.Format("보관시간 : {0}", GetExpireText());
		}
		else
		{
			m_expireText = string.Format("보관시간 : {0}", "무제한");
		}

		ObjectFinder.Seek(gameObject, new string[] { "view_Enabled", "view_Item", "lbl_Time" }).GetComponent<UILabel>().text = m_expireText;
	}

	/// <summary>
	/// Picks the largest whole unit that fits in ExpireDate. For example, 90000 seconds gives 1일,
	/// 7200 gives 2시간 and 150 gives 2분; anything under 60 seconds gives 0분.
	/// </summary>
	private string GetExpireText()
	{
		string result = null;

		double totalSec = m_Gift.ExpireDate.TotalSeconds;

		if (totalSec >= TimeSpan.FromDays(1).TotalSeconds)
			result = string.Format("{0}일", Math.Floor(totalSec / TimeSpan.FromDays(1).TotalSeconds));
		else if (totalSec >= TimeSpan.FromHours(1).TotalSeconds)
			result = string.Format("{0}시간", Math.Floor(totalSec / TimeSpan.FromHours(1).TotalSeconds));
		else if (totalSec >= TimeSpan.FromMinutes(1).TotalSeconds)
			result = string.Format("{0}분", Math.Floor(totalSec / TimeSpan.FromMinutes(1).TotalSeconds));
		else
			result = "0분";
		return result;
	}
	#endregion
}
