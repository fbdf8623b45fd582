using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;

// an in-app purchase: the store product (m_Sku) and what it gives
public class CashShopItem
{
	public CostTypes m_RewardType;
	public List<UserStorageSlot> m_RewardList;
	public int m_RewardAmount;
	public CashShopProductTableTypes m_TableType;
	public int m_Uid;
	public string m_Sku;
}
