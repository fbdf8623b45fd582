/*
 * Shows a house's interior. Show stores the house and hands it, with the consumables, to
 * view_Gift. It also hides the main UI and switches on the upgrade VUI, then Refresh fills in the
 * name, level and desirability; Hide reverses those UI changes. The two ShowReward methods open a
 * reward box after a level-up reply, then Refresh from the house's current info.
 */
using UnityEngine;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;

// a house's interior (UI/rootview_Upgrade): name, level and exp of the mandrake, and the desserts to feed it (view_Gift)
public class rootview_Upgrade : View
{
	House m_House;

	public void Show(House arg_House)
	{
		m_House = arg_House;
		ObjectFinder.Seek(gameObject, "view_Gift").GetComponent<view_Gift>().SettingData(arg_House, InventoryManager.m_list_Consumable);
		Show();
		MapManager.Show_MainUI(false);
		VirtualUI.SetUpgradeVUI(true);
		Refresh();
	}

	public override void Hide()
	{
		VirtualUI.SetUpgradeVUI(false);
		MapManager.Show_MainUI(true);
		base.Hide();
	}

	public override void Refresh()
	{
		// Before the first Show there is no house, so Refresh does nothing.
		if (m_House == null)
			return;
		ObjectFinder.Seek(gameObject, "lbl_name").GetComponent<UILabel>().text = dbwrapper_House.GetHouseName(m_House.m_Info.HouseId);
		ObjectFinder.Seek(gameObject, "[level]", "lbl_value").GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), m_House.m_Info.Level);
		ObjectFinder.Seek(gameObject, "[exp]", "lbl_value").GetComponent<UILabel>().text = m_House.m_Info.m_Desirability.ToString("#,##0");
	}

	// level up with an item reward
	public void ShowRewardItem(BinaryPacket<ConsumableItemUseHouseExpTypeResponse> packet)
	{
		// The reward comes from the packet, but the level shown in the title comes from m_House.
		UserRewardSlot slot = packet.Data.HouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot;
		mbox_Reward box = MessageBoxManager.ShowRewardBox();
		box.SetReward(slot.RewardType, slot.ItemId, slot.ItemCount);
		box.SetTitle(string.Format(TextConvertor.Load(37), m_House.m_Info.Level), dbwrapper_House.GetHouseName(m_House.m_Info.HouseId), true);
		Refresh();
	}

	// level up with coins / stars only
	public void ShowRewardCurrency(BinaryPacket<ConsumableItemUseHouseExpTypeResponse> packet)
	{
		UserHouseIncreaseExp exp = packet.Data.HouseIncreaseExp;
		mbox_Reward box = MessageBoxManager.ShowRewardBox();
		// Only one currency is shown: cash if any was awarded, otherwise the coin amount, even
		// when that is zero.
		if (exp.AcquireCash > 0)
			box.SetReward(VELROVIK.RewardTypes.CURRENCY, 2, exp.AcquireCash);
		else
			box.SetReward(VELROVIK.RewardTypes.CURRENCY, 1, exp.AcquireCoin);
		box.SetTitle(string.Format(TextConvertor.Load(37), m_House.m_Info.Level), dbwrapper_House.GetHouseName(m_House.m_Info.HouseId), true);
		Refresh();
	}
}
