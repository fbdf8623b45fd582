using System;
using System.Collections.Generic;

using UnityEngine;

using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;

using VELROVIK;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

public class view_CashEventSection : MonoBehaviour {

	private	rootview_Cashshop					m_Cashshop					= null;
	private	UILabel								m_Time						= null;
	private	List<UserCashShopEventProduct>		m_EventList					= null;
	private	BitList								m_CashBuyRecord					= null;
	private	List<UserStorageSlot>				m_SlotList					= new List<UserStorageSlot>();
	private	sschd_City.Data						m_EventData					= null;
	private	sschd_City							m_Sschd_City				= null;
	private	string								m_BuyRecord					= string.Empty;
	
	private	int									EventID						= -1;
	private	TimeSpan							cTime;
	private	DateTime							aTime;

	private	bool								isTime						= false;
	private	bool								m_Init						= false;

	private void Init()
	{
		m_Sschd_City = ObjectFinder.Seek(GameObject.Find("System"),
										new string[]
										{
											"Tools",
											"SceneScheduler"
										}).GetComponent<sschd_City>();
		
		m_Cashshop = ObjectFinder.Seek(GameObject.Find("UI"),
									   new string[]
									   {
										   "rootview_Cashshop"
									   }).GetComponent<rootview_Cashshop>();
		
		m_Time = ObjectFinder.Seek(gameObject,
								   new string[]
								   {
									   "lbl_Time"
								   }).GetComponent<UILabel>();
		
		m_Time.gameObject.SetActive(false);
	}
	
	public void Setting(List<UserCashShopEventProduct> eventList, sschd_City.Data eventData, BitList bitList, bool limit = false)
	{
		if(m_Init == false)
		{
			m_Init = true;
			Init();
		}

		m_EventList = eventList;
		m_EventData = eventData;
		m_CashBuyRecord = bitList;
		
		EventID = m_EventData.uid;
		
		for(int i = 0; i < m_EventList.Count; ++i)
		{
			if(m_EventList[i].CashShopProductUid == EventID)
			{
				aTime = DateTime.Now.Add(m_EventList[i].EventLeftTime);
				cTime = (aTime - DateTime.Now);
				
				if(cTime.TotalSeconds > 0)
				{
					isTime = true;
				}
				else
				{
					isTime = false;
				}
				
				break;
			}
		}
	}

	private void Update()
	{
		if(m_Init == true)
		{
			if(isTime == true)
			{
				cTime = (aTime - DateTime.Now);
				
				if(cTime.TotalSeconds <= 0)
				{
					m_Sschd_City.m_CashBuyRecord.SetEnable(m_EventData.uid - 1);
					m_Sschd_City.SetEventList();
					
					m_Cashshop.gameObject.SetActive(false);
					m_Time.gameObject.SetActive(false);
				}
				else if(cTime.Days != 0)
				{
					m_Time.text = string.Format(TextConvertor.Load(1315), cTime.TotalDays);
				}
				else
				{
					m_Time.text = string.Format(TextConvertor.Load(1314), (cTime.Days * 24) + cTime.Hours, cTime.Minutes, cTime.Seconds);
				}
			}
		}
	}
	
	public void OnClickPurchase(GameObject obj)
	{
		List<mbox_Window_Confirm.OnEndDelegate> list = new List<mbox_Window_Confirm.OnEndDelegate>();

		List<UserStorageSlot> slotList = InventoryManager.GetUserStorageSlotList(m_EventData.reward_item);
		
		
		if(InventoryManager.CheckRewardInventoryAvailable(slotList) == false)
		{
			return;
		}
		
		if(m_EventData.cost_type == "cash")
		{
			if(UserInfoManager.CheckCurrencyEnough(CostType.CASH, m_EventData.cost_amount) == false)
			{
				return ;
			}
			
			list.Add(delegate ()
			     {
				CashShopBuyProductRequest					request			= new CashShopBuyProductRequest();
				request.TransactionSerial			= Undisposables.m_NetworkManager.prop_TransactionSerial;
				request.CurrentCash					= UserInfoManager.prop_Cash;
				request.CurrentCoin					= UserInfoManager.prop_Coin;
				
				request.CashShopProductId			= int.Parse(obj.name);
				
				for(int i = 0; i < m_EventList.Count; ++i)
				{
					if(m_EventList[i].CashShopProductUid == EventID)
					{
						request.CashShopProductTableType	= m_EventList[i].CashShopProductTableType;
						break;
					}
					else
					{
						request.CashShopProductTableType	= CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
					}
				}
				
				request.AcquireCurrency.CostType	= CostTypes.NONE;
				
				request.UseCurrency.CostType		= CostTypes.CASH;	
				request.UseCurrency.Cost			= m_EventData.cost_amount;

				request.AcquireCurrency.Cost		= m_EventData.reward_currency_amount;
				request.EventCashShopProductKey		= 0;
				
				request.AcquireRewardStorageSlotList	= slotList;
				
				Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.CashShopBuyProductRequest,
				VELROVIK.ClientServerPacket.ToClient.CashShopBuyProductResponse>
					(request,
					 response_CashShopBuyProductResponse);
			
			});
			
			list.Add(delegate ()
			     {
			});
			
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM,
			                                 string.Format(TextConvertor.Load(1310), m_EventData.cost_amount),
			                                 list);
			
		}
		else if(m_EventData.cost_type == "coin")
		{
			if(UserInfoManager.CheckCurrencyEnough(CostType.COIN, m_EventData.cost_amount) == false)
			{
				return ;
			}
			
			list.Add(delegate ()
			     {
				CashShopBuyProductRequest					request			= new CashShopBuyProductRequest();
				request.TransactionSerial			= Undisposables.m_NetworkManager.prop_TransactionSerial;
				request.CurrentCash					= UserInfoManager.prop_Cash;
				request.CurrentCoin					= UserInfoManager.prop_Coin;
				
				request.CashShopProductId			= int.Parse(obj.name);
				
				for(int i = 0; i < m_EventList.Count; ++i)
				{
					if(m_EventList[i].CashShopProductUid == EventID)
					{
						request.CashShopProductTableType	= m_EventList[i].CashShopProductTableType;
						break;
					}
					else
					{
						request.CashShopProductTableType	= CashShopProductTableTypes.NORMAL_PRODUCT_TYPE_TABLE;
					}
				}
				
				request.AcquireCurrency.CostType	= CostTypes.NONE;
				
				request.UseCurrency.CostType		= CostTypes.COIN;
				request.UseCurrency.Cost			= m_EventData.cost_amount;
				
				request.AcquireCurrency.Cost		= m_EventData.reward_currency_amount;
				request.EventCashShopProductKey		= 0;
				
				request.AcquireRewardStorageSlotList	= slotList;
				
				Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.CashShopBuyProductRequest,
				VELROVIK.ClientServerPacket.ToClient.CashShopBuyProductResponse>
					(request,
					 response_CashShopBuyProductResponse);
			});
			
			list.Add(delegate ()
			     {
			});
			
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM,
			                                 string.Format(TextConvertor.Load(1309), m_EventData.cost_amount),
			                                 list);
		}
		else if(m_EventData.cost_type == "realmoney")
		{
			list.Add(delegate ()
			     {
				 // IAP
				string table = null;

				 #if UNITY_ANDROID 
				 table = "CashShop_InAppProducts_Google";
				 #endif
				 #if UNITY_IOS
				 table = "CashShop_InAppProducts_Apple_AppStore";
				 #endif
				 #if UNITY_EDITOR
				 table = "CashShop_InAppProducts_Google";
				 #endif

				 SQLiteQuery		query			= LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
				                                                            "CashShop_RecordType",
				                                                            string.Format("uid = {0}",
				              m_EventData.uid),
				                                                            false,
				                                                            new string[]
				                                                            {
					"*",
				});
				 query.Step();

				 SQLiteQuery		pQuery			= LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,
				                                                             table,
				                                                             string.Format("cash_shop_product_uid = {0} and cash_shop_product_table_type = 'RECORD'",
				               m_EventData.uid),
				                                                             false,
				                                                             new string[]
				                                                             {
					"*",
				});
				 pQuery.Step();
				 
				 CashShopItem 	pItem 		= new CashShopItem();
				 pItem.m_RewardType			= query.GetString("reward_currency_type").Equals("cash") == true ? CostTypes.CASH : query.GetString("reward_currency_type").Equals("coin") == true ? CostTypes.COIN : CostTypes.NONE;
				 pItem.m_RewardList			= InventoryManager.GetUserStorageSlotList(m_EventData.reward_item);
				 pItem.m_RewardAmount		= query.GetInteger("reward_currency_amount");
				 pItem.m_TableType			= CashShopProductTableTypes.RECORD_PRODUCT_TYPE_TABLE;
				 pItem.m_Uid				= m_EventData.uid;
				 pItem.m_Sku				= pQuery.GetString("iap_id");

				 pQuery.Release();
				 query.Release();
				 
				 request_CashShopBuyCashInAppProductRequest(pItem);
			});
			
			list.Add(delegate ()
			     {
			});
			
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM,
			                                 string.Format(TextConvertor.Load(1313), m_EventData.cost_amount),
			                                 list);
		}
	}
	
	public void request_CashShopBuyCashInAppProductRequest(CashShopItem arg_Item)
	{
		LoadingIndicator.BlockScene();
		
		m_Cashshop.m_Purchaser.Purchase(arg_Item, delegate(MarketTypes type, Purchaser.Result result, CashShopItem purchasedItem, string token, string orderId)
		{
			if(result == Purchaser.Result.SUCCESS)
			{
				CashShopBuyCashInAppProductRequest			request			= new CashShopBuyCashInAppProductRequest();
				request.TransactionSerial			= Undisposables.m_NetworkManager.prop_TransactionSerial;
				request.MaketType					= type;
				
				request.CashShopProductTableType	= purchasedItem.m_TableType;
				request.CashShopProductId			= purchasedItem.m_Uid;
				
				request.AcquireCurrency				= new UserCost();
				request.AcquireCurrency.CostType	= purchasedItem.m_RewardType;
				request.AcquireCurrency.Cost		= purchasedItem.m_RewardAmount;
				
				request.UseCurrency					= new UserCost(CostTypes.NONE, 0);
				
				request.ReceiptToken				= token;
				request.OrderId						= orderId;
				
				request.CurrentCash					= UserInfoManager.prop_Cash;
				request.CurrentCoin					= UserInfoManager.prop_Coin;
				
				Undisposables.m_NetworkManager.Regist<VELROVIK.ClientServerPacket.ToServer.CashShopBuyCashInAppProductRequest,
				VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponse>
					(request,
					 response_CashShopBuyCashInAppProductResponse);
			}
			else if(result == Purchaser.Result.USER_CANCELED)
			{
				LoadingIndicator.UnblockScene();
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1306));
			}
			else
			{
				LoadingIndicator.UnblockScene();
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1307));
			}
		});
	}

	private void response_CashShopBuyCashInAppProductResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponse> packet)
	{
		LoadingIndicator.UnblockScene();

		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			if(m_CashBuyRecord.IsEnable(m_EventData.uid - 1) == false)
			{
				m_Sschd_City.m_CashBuyRecord.SetEnable(m_EventData.uid - 1);
						
				for(int j = 0; j < m_Sschd_City.m_EventList.Count; ++j)
				{
					if(m_Sschd_City.m_EventList[j].CashShopProductUid == packet.Data.CashShopProductId)
					{
						m_Sschd_City.m_EventList.Remove(m_Sschd_City.m_EventList[j]);
						break;
					}
				}

				m_Sschd_City.SetEventList();
				ObjectFinder.Seek(GameObject.Find("UI"),
								  new string[]
								  {
									  "rootview_Event_RightSide"
								  }).GetComponent<rootview_Event_RightSide>().Setting();
			}

			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1312));
			foreach(RewardNormalTypeResultUnit unit in packet.Data.RewardUnitList)
			{
				InventoryManager.AddItem(unit);
			}
			for(int i = 0; i < packet.Data.ChangedResultCurrencyList.Count; ++i)
			{
				switch(packet.Data.ChangedResultCurrencyList[i].CostType)
				{
				case CostTypes.CASH:
					UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[i].Cost;
					break;

				case CostTypes.COIN:
					UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[i].Cost;
					break;

				case CostTypes.REALMONEY:
					break;

				case CostTypes.NONE:
					break;
				}
			}
			UserInfoManager.Refresh();
		
			m_Cashshop.OnClick_Close();
		}
		else
		{
			MessageBoxManager.ShowSimpleCheckBox(string.Format(TextConvertor.Load(1307) + "\n {0}", string.Concat("CashShopBuyCashInAppProductResponse\n ", (VELROVIK.ClientServerPacket.ToClient.CashShopBuyCashInAppProductResponse.Result)packet.Data.ResultNumber)));
		}
	}
	
	private void response_CashShopBuyProductResponse(BinaryPacket<CashShopBuyProductResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			if(m_CashBuyRecord.IsEnable(m_EventData.uid - 1) == false)
			{
				m_Sschd_City.m_CashBuyRecord.SetEnable(m_EventData.uid - 1);

				for(int j = 0; j < m_Sschd_City.m_EventList.Count; ++j)
				{
					if(m_Sschd_City.m_EventList[j].CashShopProductUid == packet.Data.CashShopProductId)
					{
						m_Sschd_City.m_EventList.Remove(m_Sschd_City.m_EventList[j]);
					}
				}
				
				m_Sschd_City.SetEventList();
				ObjectFinder.Seek(GameObject.Find("UI"),
								  new string[]
								  {
									  "rootview_Event_RightSide"
								  }).GetComponent<rootview_Event_RightSide>().Setting();
			}

			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1312));

			foreach(RewardNormalTypeResultUnit unit in packet.Data.RewardUnitList)
			{
				InventoryManager.AddItem(unit);
			}
			for(int i = 0; i < packet.Data.ChangedResultCurrencyList.Count; ++i)
			{
				switch(packet.Data.ChangedResultCurrencyList[i].CostType)
				{
				case CostTypes.CASH:
					UserInfoManager.prop_Cash = packet.Data.ChangedResultCurrencyList[i].Cost;
					break;
					
				case CostTypes.COIN:
					UserInfoManager.prop_Coin = packet.Data.ChangedResultCurrencyList[i].Cost;
					break;
					
				case CostTypes.REALMONEY:
					break;
					
				case CostTypes.NONE:
					break;
				}
			}
			UserInfoManager.Refresh();
			
			m_Cashshop.OnClick_Close();
		}
		else
		{
			
		}
	}
	
	private void response_InventoryUpgradeResponse(BinaryPacket<ResourceInventoryUpgradeResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1518));

			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			InventoryManager.m_bagExpansionCurrLevel	= packet.Data.ResourceInventoryLevel;
			InventoryManager.m_Bag_MaxItemCount			= packet.Data.MaxResourceItemCountCapacity;

			if(packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
			{
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			}
			else
			{
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			}

			ObjectFinder.Seek(GameObject.Find("UI"),
							  new string[]
							  {
								  "rootview_UserInfo"
							  }).GetComponent<rootview_UserInfo>().Refresh();
		}
		else
		{
			
		}
	}
}
