/*
 * Holds the player's inventory in static lists (resources, houses, factories, decos, tiles,
 * consumables), along with unlock lists and resource-bag capacity, and keeps them in step with
 * server packets and local SQLite tables. Initialize must run before anything else: it creates
 * every list and registers the per-category ItemCalculator objects that AddItem, RemoveItem and
 * the slot-key lookups dispatch to. LoadInventory queues six requests on a shared Executor; the
 * house, factory, deco, tile and unlock-book handlers each rebuild their data and call
 * ExecuteNext, while the resource-bag handler advances the city scene scheduler's executor
 * instead. Reward helpers parse reward strings, check capacity (offering a paid bag expansion when
 * resources do not fit) and apply counts.
 */
#pragma warning disable 0618
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VELROVIK;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network;
#pragma warning restore 0618

public class InventoryManager
{
	/// <summary>
	/// Resource bag contents; lookups by UID always take the first entry with a matching m_UID, and
	/// m_Count is the held amount.
	/// </summary>
	public static List<ResourceInfo>	m_list_ResourceInfo		= null;
	/// <summary>
	/// Houses are counted one per entry in the count queries, unlike decos and tiles, whose entries
	/// carry an m_Count that gets summed.
	/// </summary>
	public static List<HouseInfo>		m_list_HouseInfo		= null;
	public static List<DecoInfo>		m_list_DecoInfo			= null;
	public static List<FactoryInfo>		m_list_FactoryInfo		= null;
	public static List<TileInfo>		m_list_TileInfo			= null;
	public static List<UserItem>		m_list_Consumable	= null;

	/// <summary>
	/// The three unlock lists hold UIDs rebuilt from server bit lists by the unlock-book response
	/// handler.
	/// </summary>
	public static List<int>				m_listUnlock_DecoSet		= null;
	public static List<int>				m_listUnlock_Factories		= null;
	public static List<int>				m_listUnlock_TileSet		= null;

	/// <summary>
	/// Read from the level-1 row of BagExpansionCost by InitializeResourceBag on every
	/// LoadInventory.
	/// </summary>
	public static int					m_slotSize				= 0;
	/// <summary>
	/// Set from the server; when resources do not fit, it is compared with the highest level in
	/// BagExpansionCost to decide whether an expansion can be offered.
	/// </summary>
	public static int					m_bagExpansionCurrLevel	= 1;

	public static UserSellResourceItem	m_SellResource			= default(UserSellResourceItem);

	/// <summary>
	/// The server sets this on load; every local resource change then recomputes it as the sum of
	/// m_Count over m_list_ResourceInfo.
	/// </summary>
	public static long					m_Bag_CurrentItemCount	=	0;
	/// <summary>
	/// AvailableCapacity is this value minus m_Bag_CurrentItemCount; the load and bag-upgrade
	/// handlers set it.
	/// </summary>
	public static long					m_Bag_MaxItemCount		=	0;

	/// <summary>
	/// These limits are compared with list entry counts in CheckRewardInventoryAvailable; the deco
	/// and tile handlers fill in the deco and tile limits.
	/// </summary>
	public static int m_MaxSlot_Consumable;
	public static int m_MaxSlot_Deco;
	public static int m_MaxSlot_Tile;

	/// <summary>
	/// Stored by LoadInventory and invoked with true once the unlock-book response succeeds.
	/// </summary>
	private static Execution.Delegate	oncomplete_LoadInventory;
	
	public static int prop_SlotSize
	{
		get { 
			return m_slotSize; 
		}
		set
		{
			m_slotSize	=	value;
		}
	}
	
	public delegate void						OnCompleteDelegate();
	
	// Item calculator
	private static Dictionary<ItemCategory, ItemCalculator> m_dic_ItemCalculator	= null;
	
	// For Initialize
	private static Executor						m_Executor = null;


	public class Tiles
	{
		/// <summary>
		/// Counts TileInfo entries, not their m_Count, whose UID maps to the given set through
		/// DBHelper.Tile.GetSetID. Example: entries with UIDs 11 and 12 in set 3 holding 4 and 2
		/// tiles give 2.
		/// </summary>
		public static int GetCountWithSetID(int arg_SetID)
		{
			int t_count = 0;
			
			for (int j = 0; j < InventoryManager.m_list_TileInfo.Count; ++j)
			{
				TileInfo tinfo_This = InventoryManager.m_list_TileInfo[j];
				if(DBHelper.Tile.GetSetID(tinfo_This.m_UID) == arg_SetID)
				{
					++t_count;
				}
			}
			
			return t_count;
		}
	}
	
	/// <summary>
	/// Replaces every list with a new empty one and drops previous contents. The lists and the
	/// calculator dictionary are null until this runs, so every other member throws
	/// NullReferenceException if it is called first.
	/// </summary>
	public static void Initialize()
	{
		m_listUnlock_DecoSet = new List<int>();
		m_listUnlock_Factories = new List<int>();
		m_listUnlock_TileSet = new List<int>();
		m_list_ResourceInfo = new List<ResourceInfo> ();
        m_list_HouseInfo = new List<HouseInfo>();
		m_list_DecoInfo = new List<DecoInfo> ();
		m_list_FactoryInfo = new List<FactoryInfo> ();
		m_list_TileInfo = new List<TileInfo> ();
		m_list_Consumable    = new List<UserItem>();
		
		
		// Initialize ItemCalculator
		m_dic_ItemCalculator	=	new Dictionary<ItemCategory, ItemCalculator>();
		// Only these five categories get calculators; indexing m_dic_ItemCalculator with any other
		// ItemCategory, such as TILESET, throws KeyNotFoundException.
		m_dic_ItemCalculator.Add(ItemCategory.HOUSE, new itemcalculator_House());
		m_dic_ItemCalculator.Add(ItemCategory.DECO, new itemcalculator_Deco());
		m_dic_ItemCalculator.Add(ItemCategory.FACTORY, new itemcalculator_Factory());
		m_dic_ItemCalculator.Add(ItemCategory.TILE, new itemcalculator_Tile());
		m_dic_ItemCalculator.Add (ItemCategory.CONSUMABLE, new itemcalculator_Consumable ());
	}
	
	/// <summary>
	/// Starts a full reload; the callback fires from the unlock-book handler, not when all six
	/// steps are done.
	/// </summary>
	public static void LoadInventory(Execution.Delegate arg_Next)
	{
		oncomplete_LoadInventory = arg_Next;
		
		// Clear Exist Lists....
		InitializeResourceBag();
		
		// One Executor is created on the first load and Reset before later loads, so the response
		// handlers can always call ExecuteNext on m_Executor.
		if (m_Executor == null)
		{
			m_Executor	=	new Executor();
		}
		else
		{
			m_Executor.Reset();
		}

		// Order matters: each request goes out only after the previous response handler calls
		// ExecuteNext. Because the unlock-book handler invokes the completion callback, the
		// resource bag request is still pending when the caller is told loading finished.
		m_Executor.Add(new Execution(LoadInventory_House));
		m_Executor.Add(new Execution(LoadInventory_Factory));
		m_Executor.Add(new Execution(LoadInventory_Deco));
		m_Executor.Add(new Execution(LoadInventory_Tile));
		m_Executor.Add(new Execution(LoadUnlockedItems));
		m_Executor.Add(new Execution(LoadResourceBag));
	
		// Runs only the first step; each later step is triggered from a response handler.
		m_Executor.ExecuteNext();
	}
	
	public static void AddItem(UserHouseIncreaseExp arg_Data, House arg_House)
	{
		// Cash and coin are added as deltas. The house's level and desirability are overwritten
		// with the server's absolute values. A null house still gets the currency and the level-up
		// reward.
		UserInfoManager.prop_Cash += arg_Data.AcquireCash;
		UserInfoManager.prop_Coin += arg_Data.AcquireCoin;

		if (arg_House != null)
		{
			arg_House.m_Info.Level = arg_Data.HouseOnMap.Level;
			arg_House.m_Info.m_Desirability = arg_Data.HouseOnMap.Exp;
		}
		
		AddItem (arg_Data.HouseLevelupReward);
	}
	
	public static void AddItem(UserCharacterIncreaseExp arg_Data)
	{
		// Currency is added, but experience and level are assigned from the server's totals rather
		// than incremented.
		UserInfoManager.prop_Cash += arg_Data.AcquireCash;
		UserInfoManager.prop_Coin += arg_Data.AcquireCoin;
		UserInfoManager.prop_Exp = arg_Data.CharacterExp;
		UserInfoManager.prop_Level = arg_Data.CharacterLevel;
	}
	
	public static void AddItem( RewardNormalTypeResultUnit arg_Unit)
	{

		// When the server asks for a gift refresh, nothing is applied locally; the reward is
		// expected through mail, so the mail looper is forced to refresh and the method returns.
		if (arg_Unit.IsNeedSystemGiftRefresh)
		{
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2603));
			GameObject.Find("System").Seek(new string[]{"Tools", "MailRefreshLooper"}).GetComponent<MailRefreshLooper>().ForceRefresh();
			return;
		}
		AddItem (arg_Unit.AcquireRewardSlot);
	}
	
	public static void AddItem(UserRewardSlot arg_Slot)
	{
		// HOUSE rewards are built here directly and skip the item calculator; every other type
		// goes through the RewardTypes overload.
		switch (arg_Slot.RewardType)
		{
			case RewardTypes.HOUSE :
			{
				// Assumes a HOUSE slot is a UserHouseOnInventory; any other runtime type makes
				// this cast throw InvalidCastException.
				UserHouseOnInventory	t_House		=	(UserHouseOnInventory)arg_Slot;
				HouseInfo				t_Info		=	new HouseInfo();
				
				
				// Assign House Infomation.
				t_Info.Exp				=	t_House.Exp;
				t_Info.HouseId			=	t_House.HouseId;
				t_Info.IsBuilded		=	t_House.IsBuilded;
				t_Info.Level			=	t_House.Level;
				t_Info.StorageSlotKey	=	t_House.StorageSlotKey;
				
			
				// A house id seen for the first time goes into m_MandList and, if not already
				// there, m_NewMandList (with the plant-book new icon). The inventory entry on the
				// next lines is added every time, so repeated ids give several inventory entries
				// but one mand list entry.
				if (UserInfoManager.m_MandList.Exists(x => x.HouseId == t_Info.HouseId) == false)
				{
					if (UserInfoManager.m_NewMandList.Exists(x => x.HouseId == t_Info.HouseId) == false)
					{
						UserInfoManager.m_NewMandList.Add(t_Info);
						NewManager.SetNewIcon(NewManager.Type.PLANTBOOK, true);
					}
					UserInfoManager.m_MandList.Add(t_Info);
				}

				m_list_HouseInfo.Add(t_Info);
				NewManager.SetNewIcon(NewManager.Type.INVEN_HOUSE, true);
				
				break;
			}
			default :
			{
				AddItem(arg_Slot.RewardType, arg_Slot.ItemId, arg_Slot.ItemCount, arg_Slot.StorageSlotKey);
				break;
			}
		}
	}

	public static void AddItem(ItemCategory arg_ItemCategory, int arg_UID, int arg_Count, params object[] arg_Params)
	{
		// Extra parameters are passed unchanged to the category's calculator.
		m_dic_ItemCalculator[arg_ItemCategory].AddItem(arg_UID, arg_Count, arg_Params);
	}


	public static void AddItem(RewardTypes arg_ItemType, int arg_UID, int arg_Count, int arg_SlotKey)
	{
		// Types without a case here, such as HOUSE, and the empty SKIN case leave the inventory
		// untouched.
		switch (arg_ItemType)
		{
			case RewardTypes.EXP :
			{
				UserInfoManager.prop_Exp += arg_Count;
				break;
			}
			case RewardTypes.CURRENCY :
			{
				// For CURRENCY the UID selects the currency as a CostTypes value; any other value
				// adds nothing.
				if (arg_UID == (int)CostTypes.CASH)
				{
					UserInfoManager.prop_Cash	+= arg_Count;
				}
				else if (arg_UID == (int)CostTypes.COIN)
				{
					UserInfoManager.prop_Coin	+= arg_Count;
				}
				break;
			}
			case RewardTypes.DECO :
			{
				m_dic_ItemCalculator[ItemCategory.DECO].AddItem(arg_UID, arg_Count, arg_SlotKey);
				break;
			}
			case RewardTypes.SKIN :
			{
				break;
			}
			case RewardTypes.FACTORY :
			{
				m_dic_ItemCalculator[ItemCategory.FACTORY].AddItem(arg_UID, arg_Count, arg_SlotKey);
				break;
			}
			case RewardTypes.RESOURCE :
			{
				// AddResource's result is not used here; a caller that needs to know whether the
				// bag had room must check capacity beforehand, for example with
				// CheckRewardInventoryAvailable.
				AddResource(arg_UID, arg_Count, arg_SlotKey);
				break;
			}
			case RewardTypes.TILESET :
			{
				m_dic_ItemCalculator[ItemCategory.TILE].AddItem(arg_UID, arg_Count, arg_SlotKey);
				break;
			}
			case RewardTypes.CONSUMABLE :
			{
				m_dic_ItemCalculator[ItemCategory.CONSUMABLE].AddItem(arg_UID, arg_Count, arg_SlotKey);
				break;
			}
		}
	}

	// the materials a DB row asks for (rescount, resource_N_uid, resource_N_amount), with the bag's slots that hold them
	public static List<UserItem> GetUseResourceItemList (SQLiteQuery arg_Query)
	{
		// Trace: with rescount 2 the loop reads resource_1_uid/resource_1_amount and then
		// resource_2_uid/resource_2_amount. Each item's slot key comes from the first bag entry
		// with that UID, or is -1 when the player holds none. rescount 0 gives an empty list.
		List<UserItem> list = new List<UserItem> ();
		for (int i = 1; i <= arg_Query.GetInteger("rescount"); ++i)
		{
			UserItem item = new UserItem();
			item.Id = arg_Query.GetInteger(string.Format("resource_{0}_uid", i));
			item.Count = arg_Query.GetInteger(string.Format("resource_{0}_amount", i));
			ResourceInfo have = m_list_ResourceInfo.Find(x => x.m_UID == item.Id);
			item.StorageSlotKey = have == null ? -1 : have.m_StorageSlotKey;
			list.Add(item);
		}
		return list;
	}

	/// <summary>
	/// Parses a reward string of name(args) groups into slots, for example
	/// "cash(100),resource(12,3)". Splitting on ")" gives "cash(100", ",resource(12,3" and a
	/// trailing "". Names are "cash" and "resource", and the argument texts are "100" and "12,3".
	/// </summary>
	public static List<UserStorageSlot> GetUserStorageSlotList (string arg_RewardString)
	{
		List<UserStorageSlot> userStorageSlotList = new List<UserStorageSlot> ();
		string[] _stringSplit_0 = arg_RewardString.Split (new string[] {")"}, System.StringSplitOptions.None);
		// The piece after the final ")" is never parsed, hence Length - 1; an empty string yields
		// an empty list.
		string[] _string_0 = new string[_stringSplit_0.Length - 1];
		string[] _string_1 = new string[_stringSplit_0.Length - 1];
		for (int _int = 0; _int < _stringSplit_0.Length - 1; _int++)
		{
			// The type name is every letter in the piece, so it must be the only alphabetic text
			// in it.
			_string_0 [_int] = Regex.Replace (_stringSplit_0 [_int], "[^a-zA-Z]", string.Empty);
			// True only for index 0. The first piece begins with the name, so the name plus "(" is
			// skipped. Later pieces have one separator character before the name, so two extra
			// characters are skipped; in ",resource(12,3" the argument text starts at 8 + 2 = 10.
			if (_int == _stringSplit_0.Length - _stringSplit_0.Length)
			{
				_string_1 [_int] = _stringSplit_0 [_int].Substring (_string_0 [_int].Length + 1);
			}
			else
			{
				_string_1 [_int] = _stringSplit_0 [_int].Substring (_string_0 [_int].Length + 2);
			}
			
			UserStorageSlot userStorageSlot = new UserStorageSlot ();
			// Currency groups use the first number as the amount; all other groups read id then
			// count.
			string[] _stringSplit_1 = _string_1 [_int].Split (new char[]{','});
			// An unrecognised name still adds a slot with default fields, and "dress" slots keep
			// the default StorageSlotKey.
			switch (_string_0[_int].Trim().ToLower())
			{
				case "cash":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERCURRENCY;
					userStorageSlot.Id = 2;
					userStorageSlot.Count = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.StorageSlotKey = -1;
					break;
				case "coin":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERCURRENCY;
					userStorageSlot.Id = 1;
					userStorageSlot.Count = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.StorageSlotKey = -1;
					break;
				case "resource":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERRESOURCEITEM;
					userStorageSlot.Id = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.Count = int.Parse (_stringSplit_1 [1]);
					// The slot key of a resource the bag does not yet hold is -1.
					userStorageSlot.StorageSlotKey = GetStorageSlotKey (userStorageSlot.Id);
					break;
				case "dress":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERSKIN;
					userStorageSlot.Id = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.Count = int.Parse (_stringSplit_1 [1]);
					break;
				case "house":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERHOUSEONINVENTORY;
					userStorageSlot.Id = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.Count = int.Parse (_stringSplit_1 [1]);
					userStorageSlot.StorageSlotKey = m_dic_ItemCalculator[ItemCategory.HOUSE].GetSlotKey(userStorageSlot.Id);
					break;
				case "factory":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERFACTORYONINVENTORY;
					userStorageSlot.Id = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.Count = int.Parse (_stringSplit_1 [1]);
					userStorageSlot.StorageSlotKey = m_dic_ItemCalculator[ItemCategory.FACTORY].GetSlotKey(userStorageSlot.Id);
					break;
				case "deco":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERDECOONINVENTORY;
					userStorageSlot.Id = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.Count = int.Parse (_stringSplit_1 [1]);
					userStorageSlot.StorageSlotKey = m_dic_ItemCalculator[ItemCategory.DECO].GetSlotKey(userStorageSlot.Id);
					break;
				case "tile":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_USERTILESETONINVENTORY;
					userStorageSlot.Id = int.Parse (_stringSplit_1 [0]);
					userStorageSlot.Count = int.Parse (_stringSplit_1 [1]);
					userStorageSlot.StorageSlotKey = m_dic_ItemCalculator[ItemCategory.TILE].GetSlotKey(userStorageSlot.Id);
					break;
				case "consumableitem":
					userStorageSlot.StorageType = StorageTypes.STORAGETYPE_CONSUMABLE;
					userStorageSlot.Id = int.Parse(_stringSplit_1[0]);
					userStorageSlot.Count = int.Parse(_stringSplit_1[1]);
					userStorageSlot.StorageSlotKey = m_dic_ItemCalculator[ItemCategory.CONSUMABLE].GetSlotKey(userStorageSlot.Id);
					break;
			}
			
			userStorageSlotList.Add (userStorageSlot);
		}
		
		return userStorageSlotList;
	}

	public static int GetUserStorageSlot (RewardTypes arg_Type, int arg_Uid)
	{
		// Types without a case here return -1, as do resources the bag does not hold.
		int t_return_slotKey = -1;
		
		switch (arg_Type)
		{
			case RewardTypes.RESOURCE:
				t_return_slotKey = GetStorageSlotKey (arg_Uid);
				break;
			case RewardTypes.HOUSE:
				t_return_slotKey = m_dic_ItemCalculator [ItemCategory.HOUSE].GetSlotKey (arg_Uid);
				break;
			case RewardTypes.FACTORY:
				t_return_slotKey = m_dic_ItemCalculator [ItemCategory.FACTORY].GetSlotKey (arg_Uid);
				break;
			case RewardTypes.DECO:
				t_return_slotKey = m_dic_ItemCalculator [ItemCategory.DECO].GetSlotKey (arg_Uid);
				break;
			case RewardTypes.TILESET:
				t_return_slotKey = m_dic_ItemCalculator [ItemCategory.TILE].GetSlotKey (arg_Uid);
				break;
			case RewardTypes.CONSUMABLE:
				t_return_slotKey = m_dic_ItemCalculator [ItemCategory.CONSUMABLE].GetSlotKey (arg_Uid);
				break;
		}

		return t_return_slotKey;
	}

	public static bool CheckRewardInventoryAvailable (List<UserStorageSlot> arg_List)
	{
		// Sums requested counts per storage type; currency, house, factory, consumable and skin
		// slots are not checked by this overload.
		int t_resourceItemCnt	= 0;
		int t_decoOnInventoryCnt	= 0;
		int t_tileOnInventoryCnt	= 0;
		foreach(UserStorageSlot iter_slot in arg_List)
		{
			switch (iter_slot.StorageType)
			{
			case StorageTypes.STORAGETYPE_USERRESOURCEITEM :
				t_resourceItemCnt	+= iter_slot.Count;
				break;
			case StorageTypes.STORAGETYPE_USERDECOONINVENTORY :
				t_decoOnInventoryCnt	+= iter_slot.Count;
				break;
			case StorageTypes.STORAGETYPE_USERTILESETONINVENTORY :
				t_tileOnInventoryCnt	+= iter_slot.Count;
				break;
			}
		}
		// Checked in the order resource, deco, tile. The first failure returns, so at most one
		// dialog is shown.
		if(false == CheckRewardInventoryAvailable(RewardTypes.RESOURCE, t_resourceItemCnt))
		{
			return false;
		}
		else if (false == CheckRewardInventoryAvailable(RewardTypes.DECO, t_decoOnInventoryCnt))
		{
			return false;
		}
		else if (false == CheckRewardInventoryAvailable(RewardTypes.TILESET, t_tileOnInventoryCnt))
		{
			return false;
		}

		return true;
	}


	public static bool CheckRewardInventoryAvailable (RewardTypes arg_Type, int arg_Count)
	{
		// Returns true when the reward fits. Every false return has already shown a warning
		// dialog.
		switch (arg_Type)
		{
		case RewardTypes.RESOURCE :
		{
			// Example: max 100, current 90, reward 15 → capacity 10 < 15, so an expansion is
			// offered (or refused at max level) and false is returned.
			if (AvailableCapacity () < arg_Count)
			{
				SQLiteQuery	qr_Query		=	LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "BagExpansionCost", "1=1 order by level desc limit 1", false, "level");
				qr_Query.Step ();

				// The top level in BagExpansionCost means no further expansion, so only a warning
				// is shown.
				if (m_bagExpansionCurrLevel == qr_Query.GetInteger ("level")) // max level
				{
					GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayFX ("3_FXS_ui_warning");
					MessageBoxManager.ShowSimpleCheckBox (TextConvertor.Load (3107));
					qr_Query.Release ();
					
					return false;
				}
				else
				{
					qr_Query.Release ();
					
					// The next level's row supplies the cash price shown in the confirm box.
					qr_Query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format ("level='{0}'", m_bagExpansionCurrLevel + 1), false, "*");
					qr_Query.Step ();
					int cost = qr_Query.GetInteger ("cost");
					
					List<mbox_Window_Confirm.OnEndDelegate> dlgList_OkCancel = new List<mbox_Window_Confirm.OnEndDelegate> ();
					// ok
					dlgList_OkCancel.Add(() => {
						
						// The OK handler checks cash and then requests the upgrade;
						// response_InventoryUpgradeResponse later raises m_Bag_MaxItemCount. This
						// call has already returned false by then, so the reward has to be tried
						// again after the upgrade.
						if(false == UserInfoManager.CheckCurrencyEnough(CostType.CASH, cost))
						{
							return;
						}

						ResourceInventoryUpgradeRequest reqData = default(ResourceInventoryUpgradeRequest);
						reqData.TransactionSerial				= Undisposables.m_NetworkManager.prop_TransactionSerial;
						reqData.CurrentCash						= UserInfoManager.prop_Cash;
						reqData.CurrentCoin						= UserInfoManager.prop_Coin;
						reqData.CurrentResourceInventoryLevel	= m_bagExpansionCurrLevel;
						Undisposables.m_NetworkManager.Send<ResourceInventoryUpgradeRequest, ResourceInventoryUpgradeResponse>(reqData, response_InventoryUpgradeResponse);
						DebugHelper.Log ("* ResourceInventoryUpgradeRequest sent *");
					});
					
					// cancel
					dlgList_OkCancel.Add (() => {
					});
					GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayFX ("3_FXS_ui_warning");
					MessageBoxManager.ShowResourceConfirmBox (CostType.CASH, TextConvertor.Load (3106), qr_Query.GetInteger ("cost"), dlgList_OkCancel);
				
					qr_Query.Release ();
					
					return false;
				}
			}
			break;
		}
		case RewardTypes.DECO :
		{
			// The deco and tile checks compare the number of stored entries with the slot limit;
			// arg_Count plays no part. When slots are full, even a zero count fails, and any count
			// passes while one slot is free.
			if (m_list_DecoInfo.Count >= m_MaxSlot_Deco)
			{
				// Both buttons do nothing, so the confirm box only informs the player.
				List<mbox_Window_Confirm.OnEndDelegate> dlgList_OkCancel = new List<mbox_Window_Confirm.OnEndDelegate> ();
				// ok
				dlgList_OkCancel.Add(() => {
						
				});
				
				// cancel
				dlgList_OkCancel.Add (() => {
				});
			
			
				GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayFX ("3_FXS_ui_warning");
				MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CONFIRM, TextConvertor.Load (42), dlgList_OkCancel);
				
				return false;
			}
			break;
		}
		
		case RewardTypes.TILESET :
		{
			if (m_list_TileInfo.Count >= m_MaxSlot_Tile)
			{
						List<mbox_Window_Confirm.OnEndDelegate> dlgList_OkCancel = new List<mbox_Window_Confirm.OnEndDelegate> ();
						// ok
						dlgList_OkCancel.Add(() => {
								
						});
						
						// cancel
						dlgList_OkCancel.Add (() => {
						});
					
					
					GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayFX ("3_FXS_ui_warning");
					MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CONFIRM, TextConvertor.Load (43), dlgList_OkCancel);
					
					return false;
				
			}
			break;
		}
		
		case RewardTypes.CONSUMABLE : 
		{
					if (m_list_Consumable.Count >= m_MaxSlot_Consumable)
					{
						GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayFX ("3_FXS_ui_warning");
						MessageBoxManager.ShowSimpleCheckBox (TextConvertor.Load (41));						
						return false;
					}
					break;
		}

		}
		
		// Types with no check here, such as currency, EXP, HOUSE and FACTORY, always pass.
		return true;
	}
	
	public static void RemoveItem(ItemCategory arg_ItemCategory, int arg_UID, int arg_Count, params object[] arg_Params)
	{
		// Uses the same dictionary as AddItem, so only the five registered categories work.
		m_dic_ItemCalculator[arg_ItemCategory].RemoveItem(arg_UID, arg_Count, arg_Params);
	}

	public static bool AddResource(int arg_UID, int arg_Amount, int arg_StorageSlotKey)
	{
		
		// A non-positive UID is reported as success without touching the bag.
		if (arg_UID <= 0) 
		{
			return true;
		}

		
		for (int i = 0; i < m_list_ResourceInfo.Count; i++)
		{
			if (m_list_ResourceInfo[i].m_UID == arg_UID)
			{
				// Capacity is checked before any change, so false means nothing was modified.
				// Example: max 100, current 95, amount 5 → 5 is not < 5, so the add succeeds and
				// the total becomes 100.
				if (AvailableCapacity () < arg_Amount)
				{
					return false;
				}
				
				m_list_ResourceInfo[i].m_Count += arg_Amount;
				m_Bag_CurrentItemCount += arg_Amount;
				// The entry's slot key is overwritten with whatever key the caller passed.
				m_list_ResourceInfo[i].m_StorageSlotKey	=	arg_StorageSlotKey;
				
				// The total is rebuilt from the list, so it always equals the sum of entry counts
				// whatever the server reported earlier.
				m_Bag_CurrentItemCount = 0;

				foreach(ResourceInfo iter_ResourceInfo in m_list_ResourceInfo)
					m_Bag_CurrentItemCount += iter_ResourceInfo.m_Count;
				
				// Quest buttons, normal quests and mandrake talk are refreshed because they depend
				// on held resource amounts.
				MapManager.RefreshQuestButton();
				model_NormalQuest.RefreshQuest(true);
				MandTalkManager.Refresh();
				return true;
			}
		}
		
		
		if (AvailableCapacity () < arg_Amount)
		{
			return false;
		}
		
		ResourceInfo t_NewItemInfo = new ResourceInfo ();
		t_NewItemInfo.m_UID = arg_UID;
		t_NewItemInfo.m_Count += arg_Amount;
		t_NewItemInfo.m_StorageSlotKey	=	arg_StorageSlotKey;
		
		m_list_ResourceInfo.Add (t_NewItemInfo);
		m_Bag_CurrentItemCount += arg_Amount;

		m_Bag_CurrentItemCount = 0;
		foreach(ResourceInfo iter_ResourceInfo in m_list_ResourceInfo)
			m_Bag_CurrentItemCount += iter_ResourceInfo.m_Count;

		MapManager.RefreshQuestButton();
		model_NormalQuest.RefreshQuest(true);
		MandTalkManager.Refresh();
		return true;
	}
	
	/// <summary>
	/// Only the first entry with the UID is checked. Returns false without change when the UID is
	/// absent or the amount is short; this path does not refresh quests as AddResource does.
	/// </summary>
	public static bool UseResource (int arg_UID, int arg_Amount)
	{
		for (int i = 0; i < m_list_ResourceInfo.Count; i++)
		{
			if (m_list_ResourceInfo[i].m_UID == arg_UID)
			{
				if (m_list_ResourceInfo[i].m_Count >= arg_Amount)
				{

					m_list_ResourceInfo[i].m_Count	-=	arg_Amount;
					m_Bag_CurrentItemCount			-=	arg_Amount;					
					
					if(m_list_ResourceInfo[i].m_Count == 0)
					{
						// Removing during the index loop is harmless because the method returns
						// right after. Once removed, GetResourceAmount reports 0 and
						// GetStorageSlotKey -1 for that UID.
						m_list_ResourceInfo.Remove(m_list_ResourceInfo[i]);
					}

					m_Bag_CurrentItemCount = 0;
					foreach(ResourceInfo iter_ResourceInfo in m_list_ResourceInfo)
						m_Bag_CurrentItemCount += iter_ResourceInfo.m_Count;

					return true;
				}
			}
		}
		
		return false;
	}
	
	public static int GetResourceAmount (int arg_UID)
	{
		for (int i = 0; i < m_list_ResourceInfo.Count; i++)
		{
			if (m_list_ResourceInfo[i].m_UID == arg_UID)
			{
				return m_list_ResourceInfo[i].m_Count;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Sets an absolute amount rather than a delta; a non-positive UID is a no-op reported as
	/// success.
	/// </summary>
	public static bool SetResource (int arg_UID, int arg_Amount, int arg_StorageSlotKey)
	{
		if (arg_UID <= 0)
		{
			return true;
		}

		ResourceInfo t_ItemInfo = m_list_ResourceInfo.Find(x => x.m_UID == arg_UID);
		if (t_ItemInfo != null)
		{
			// Only growth needs room. Example: holding 10 and setting 30 needs a capacity of at
			// least 20; setting 4 asks for -6, which passes whenever the capacity is non-negative.
			if (AvailableCapacity () < arg_Amount - t_ItemInfo.m_Count)
			{
				return false;
			}
			
			t_ItemInfo.m_Count = arg_Amount;
			t_ItemInfo.m_StorageSlotKey		= arg_StorageSlotKey;
			
			
			// Setting an existing entry to zero removes it from the bag.
			if (t_ItemInfo.m_Count == 0)
			{
				m_list_ResourceInfo.Remove (t_ItemInfo);
			}

			m_Bag_CurrentItemCount = 0;
			foreach(ResourceInfo iter_ResourceInfo in m_list_ResourceInfo)
				m_Bag_CurrentItemCount += iter_ResourceInfo.m_Count;

			return true;
		}
		else
		{
			// For a UID not yet held, an amount of 0 still adds an entry with count 0, because
			// only existing entries are removed at zero.
			if (AvailableCapacity () < arg_Amount)
			{
				return false;
			}
			
			ResourceInfo t_NewItemInfo = new ResourceInfo ();
			t_NewItemInfo.m_UID = arg_UID;
			t_NewItemInfo.m_Count = arg_Amount;
			t_NewItemInfo.m_StorageSlotKey	= arg_StorageSlotKey;
			
			
			m_list_ResourceInfo.Add (t_NewItemInfo);

			m_Bag_CurrentItemCount = 0;
			
			foreach(ResourceInfo iter_ResourceInfo in m_list_ResourceInfo)
				m_Bag_CurrentItemCount += iter_ResourceInfo.m_Count;
			
			return true;
		}
	}
	
	public static int GetStorageSlotKey (int arg_UID)
	{
		// Covers the resource bag only; other categories use GetObjectStorageSlotKey or the
		// calculators.
		for (int i = 0; i < m_list_ResourceInfo.Count; i++)
		{
			if (m_list_ResourceInfo[i].m_UID == arg_UID)
			{
				return m_list_ResourceInfo [i].m_StorageSlotKey;
			}
		}
		return -1;
	}
	
	public static int GetObjectStorageSlotKey (ItemCategory arg_Cat, int arg_UID)
	{
		// Returns the first matching entry's key, and -1 for CONSUMABLE, other categories, or no
		// match.
		switch (arg_Cat)
		{
		case ItemCategory.HOUSE :
			foreach (HouseInfo iter_HouseInfo in m_list_HouseInfo)
			{
				if (iter_HouseInfo.HouseId == arg_UID)
					return iter_HouseInfo.StorageSlotKey;
			}
			break;
		case ItemCategory.FACTORY :
			foreach (FactoryInfo iter_FactoryInfo in m_list_FactoryInfo)
			{
				if (iter_FactoryInfo.m_UID == arg_UID)
					return iter_FactoryInfo.m_StorageSlotKey;
			}
			break;
		case ItemCategory.DECO :
			foreach (DecoInfo iter_DecoInfo in m_list_DecoInfo)
			{
				if (iter_DecoInfo.m_UID == arg_UID)
					return iter_DecoInfo.m_StorageSlotKey;
			}
			break;
		case ItemCategory.TILE :
			foreach (TileInfo iter_TileInfo in m_list_TileInfo)
			{
				if (iter_TileInfo.m_UID == arg_UID)
					return iter_TileInfo.m_StorageSlotKey;
			}
			break;
		}
		return -1;
	}
	
	public static List<int> GetObjectStorageSlotKeyList (ItemCategory arg_Cat, int arg_UID = 0)
	{
		// With arg_UID 0 every entry's key is collected. Houses and factories contribute one key
		// per instance.
		List<int> t_listSlotKey = new List<int> ();
		
		switch (arg_Cat)
		{
		case ItemCategory.HOUSE :
			foreach (HouseInfo iter_HouseInfo in m_list_HouseInfo)
			{
				if (arg_UID == 0 || iter_HouseInfo.HouseId == arg_UID)
					t_listSlotKey.Add (iter_HouseInfo.StorageSlotKey);
			}
			break;
		case ItemCategory.FACTORY :
			foreach (FactoryInfo iter_FactoryInfo in m_list_FactoryInfo)
			{
				if (arg_UID == 0 || iter_FactoryInfo.m_UID == arg_UID)
					t_listSlotKey.Add (iter_FactoryInfo.m_StorageSlotKey);
			}
			break;
		case ItemCategory.DECO :
			foreach (DecoInfo iter_DecoInfo in m_list_DecoInfo)
			{
				if (arg_UID == 0 || iter_DecoInfo.m_UID == arg_UID)
					t_listSlotKey.Add (iter_DecoInfo.m_StorageSlotKey);
			}
			break;
		case ItemCategory.TILE :
			foreach (TileInfo iter_TileInfo in m_list_TileInfo)
			{
				if (arg_UID == 0 || iter_TileInfo.m_UID == arg_UID)
					t_listSlotKey.Add (iter_TileInfo.m_StorageSlotKey);
			}
			break;
		}
		
		return t_listSlotKey;
	}
	
	public static int GetMaxCount (InventoryTab arg_Tab)
	{
		// Returns the number of entries, not summed counts, and -1 for tabs not listed.
		switch (arg_Tab)
		{
		case InventoryTab.HOUSE : return m_list_HouseInfo.Count;
		case InventoryTab.FACTORY : return m_list_FactoryInfo.Count;
		case InventoryTab.DECO : return m_list_DecoInfo.Count;
		case InventoryTab.TILE : return m_list_TileInfo.Count;
		}
		
		return -1;
	}
	
	public static int GetMaxCount (ItemCategory arg_Category, int arg_Uid)
	{
		// Houses and factories count entries, while decos and tiles sum m_Count; uid 0 matches
		// everything. Example: deco entries (uid 5, count 3) and (uid 7, count 2) give 5 for uid 0
		// and 3 for uid 5.
		int _Ret = 0;
		
		switch (arg_Category)
		{
		case ItemCategory.HOUSE :
		{
			foreach (HouseInfo iter_House in m_list_HouseInfo)
			{
				if (iter_House.HouseId == arg_Uid || arg_Uid == 0)
				{
					_Ret++;
				}
			}
			break;
		}
		case ItemCategory.FACTORY :
		{
			foreach (FactoryInfo iter_FactoryInfo in m_list_FactoryInfo)
			{
				if (iter_FactoryInfo.m_UID == arg_Uid || arg_Uid == 0)
				{
					_Ret++;
				}
			}
			break;
		}
		case ItemCategory.DECO :
		{
			foreach (DecoInfo iter_DecoInfo in m_list_DecoInfo)
			{
				if (iter_DecoInfo.m_UID == arg_Uid || arg_Uid == 0)
				{
					_Ret += iter_DecoInfo.m_Count;
				}
			}
			break;
		}
		case ItemCategory.TILE :
		{
			foreach (TileInfo iter_TileInfo in m_list_TileInfo)
			{
				if (iter_TileInfo.m_UID == arg_Uid || arg_Uid == 0)
				{
					_Ret += iter_TileInfo.m_Count;
				}
			}
			break;
		}
		case ItemCategory.TILESET :
		{
			
			foreach (TileInfo iter_TileInfo in m_list_TileInfo)
			{
				// TILESET matches each tile's set id from dbwrapper_TileSet rather than its own
				// UID.
				if (dbwrapper_TileSet.GetTileSetID (iter_TileInfo.m_UID) == arg_Uid || arg_Uid == 0)
				{
					_Ret += iter_TileInfo.m_Count;
				}
			}
			break;
		}
		}
		
		return _Ret;
	}
	
	
	public static void SellFactory(FactoryInfo arg_Info)
	{
		// The sell price is credited even when the info was not in the list; this method only
		// changes local state and sends no request.
		if (m_list_FactoryInfo.Contains(arg_Info))
		{
			m_list_FactoryInfo.Remove(arg_Info);
		}
		SQLiteQuery qr_HouseSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_Info.m_UID), false, "sellprice");
		QueryBuilder.ConvinientBlock(qr_HouseSet, () =>
		                       {
			UserInfoManager.AddCoin(qr_HouseSet.GetInteger("sellprice"));
		});
	}

	public static void SellHouse(HouseInfo arg_Info)
	{
		if (m_list_HouseInfo.Contains(arg_Info))
		{
			m_list_HouseInfo.Remove(arg_Info);
		}
		// Coin or cash is credited only when costtype_sell is exactly "coin" or "cash"; any other
		// value credits nothing.
		SQLiteQuery qr_HouseSet = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", arg_Info.HouseId), false, "costtype_sell", "cost_sell");
		QueryBuilder.ConvinientBlock(qr_HouseSet, () =>
		                       {
			if(qr_HouseSet.GetString("costtype_sell").Equals("coin"))
			{
				UserInfoManager.AddCoin(qr_HouseSet.GetInteger("cost_sell"));
			}
			else if(qr_HouseSet.GetString("costtype_sell").Equals("cash"))
			{
				UserInfoManager.AddCash(qr_HouseSet.GetInteger("cost_sell"));
			}
		});
	}
	
	public static bool RemoveFactory(FactoryInfo arg_Info)
	{
		// Removes without any refund; the return value tells whether the entry was present.
		if (m_list_FactoryInfo.Contains(arg_Info))
		{
			m_list_FactoryInfo.Remove(arg_Info);
			return true;
		}
		return false;
	}
	
	public static int GetObjectInventoryAmount (ItemCategory arg_Category, int arg_Uid)
	{
		// Counts like GetMaxCount(ItemCategory, int) but has no TILESET case, so that category
		// returns 0.
		int _Ret = 0;
		
		switch (arg_Category)
		{
		case ItemCategory.HOUSE :
		{
			foreach (HouseInfo iter_House in m_list_HouseInfo)
			{
				if (iter_House.HouseId == arg_Uid || arg_Uid == 0)
				{
					++_Ret;
				}
			}
			break;
		}
		case ItemCategory.FACTORY :
		{
			foreach (FactoryInfo iter_FactoryInfo in m_list_FactoryInfo)
			{
				if (iter_FactoryInfo.m_UID == arg_Uid || arg_Uid == 0)
				{
					++_Ret;
				}
			}
			break;
		}
		case ItemCategory.DECO :
		{
			foreach (DecoInfo iter_Info in m_list_DecoInfo)
			{
				if (iter_Info.m_UID == arg_Uid || arg_Uid == 0)
				{
					_Ret += iter_Info.m_Count;
				}
			}
			break;
		}
		case ItemCategory.TILE :
		{
			foreach (TileInfo iter_Info in m_list_TileInfo)
			{
				if (iter_Info.m_UID == arg_Uid || arg_Uid == 0)
				{
					_Ret += iter_Info.m_Count;
				}
			}
			break;
		}
		}
		
		return _Ret;
	}
	
	public static int GetObjectAmount (ItemCategory arg_Category, int arg_Uid)
	{
		// Adds inventory counts to objects placed under the Viewport hierarchy. Each child must
		// carry the expected component, or GetComponent returns null and the field access throws.
		// Example: a deco with inventory count 3 and two placed copies gives 5.
		int _Ret = 0;
		GameObject _Parent = null;
		
		switch (arg_Category)
		{
		case ItemCategory.HOUSE :
		{
			_Parent = GameObject.Find("Viewport").Seek(new string[] { "Objects", "Houses" });
			foreach (HouseInfo iter_House in m_list_HouseInfo)
			{
				if (iter_House.HouseId == arg_Uid || arg_Uid == 0)
				{
					++_Ret;
				}
			}

			foreach (Transform iter_Transform in _Parent.transform)
			{
				// The town hall is never counted among placed houses.
				if (iter_Transform.GetComponent<House>().m_IsTownHall)
				{
					continue;
				}
				if( iter_Transform.GetComponent<House>().m_Info.HouseId == arg_Uid  || arg_Uid == 0)
				{
					++_Ret;
				}
			}
			break;
		}
		case ItemCategory.FACTORY :
		{
			_Parent = GameObject.Find("Viewport").Seek(new string[] { "Objects", "Factories" });
			foreach (FactoryInfo iter_FactoryInfo in m_list_FactoryInfo)
			{
				if (iter_FactoryInfo.m_UID == arg_Uid || arg_Uid == 0)
				{
					++_Ret;
				}
			}
			foreach (Transform iter_Transform in _Parent.transform)
			{
				if (iter_Transform.GetComponent<Factory>().m_Info.m_UID == arg_Uid || arg_Uid == 0)
				{
					++_Ret;
				}
			}
			break;
		}
		case ItemCategory.DECO :
		{
			_Parent = GameObject.Find("Viewport").Seek(new string[] { "Objects", "Decoes" });
			foreach (DecoInfo iter_Info in m_list_DecoInfo)
			{
				if (iter_Info.m_UID == arg_Uid || arg_Uid == 0)
				{
					_Ret += iter_Info.m_Count;
				}
			}

			foreach (Transform iter_Transform in _Parent.transform)
			{
				if (iter_Transform.GetComponent<Deco>().prop_UID == arg_Uid || arg_Uid == 0)
				{
					// Placed decos whose GameObject is named "Purchasing" are skipped.
					if (iter_Transform.gameObject.name.Equals("Purchasing"))
					{
						continue;
					}
					++_Ret;
				}
			}
			break;
		}
		case ItemCategory.TILE :
		{
			_Parent = GameObject.Find("Viewport").Seek(new string[] { "Map" });
			foreach (TileInfo iter_Info in m_list_TileInfo)
			{
				if (iter_Info.m_UID == arg_Uid || arg_Uid == 0)
				{
					_Ret += iter_Info.m_Count;
				}
			}
			foreach (Transform iter_Transform in _Parent.transform)
			{
				// Placed tiles are matched by sprite name equal to the UID's decimal text.
				if (iter_Transform.GetComponent<tk2dSprite>().CurrentSprite.name.Equals(arg_Uid.ToString ()) || arg_Uid == 0)
				{
					++_Ret;
				}
			}
			break;
		}
		}
		
		return _Ret;
	}
	
	public static int GetObjectAmount (ItemCategory arg_Category)
	{
		return GetObjectAmount(arg_Category, 0);
	}
	
	public static long AvailableCapacity ()
	{
		// Goes negative when the current count exceeds the maximum, which makes every positive add
		// fail.
		return (m_Bag_MaxItemCount - m_Bag_CurrentItemCount);
	}
	
	
	public static void PrintTileSetsInfo ()
	{
		DebugHelper.Log("Tile sets count = {0}", m_list_TileInfo.Count);

		for(int i = 0 ; i < m_list_TileInfo.Count; ++ i)
		{
			DebugHelper.Log("Tiles => SetID : {0} / Count : {1}", m_list_TileInfo[i].m_UID, m_list_TileInfo[i].m_Count);
		}
		
	}
	
	public static int GetTileSetsCount ()
	{
		return m_list_TileInfo.Count;
	}
	
	public static int GetTileCount (int arg_SetID)
	{
		// Reports the first matching entry's m_Count, or 0 when none matches.
		return m_list_TileInfo.Exists(r => r.m_UID == arg_SetID) ? m_list_TileInfo.Find(r => r.m_UID == arg_SetID).m_Count : 0;
	}
	
	
  // ★ packet handler
  //
  // 플레이어 인벤토리 데이터를 로드한다.
  public static void response_UserGameDataHouseOnInventoryRequest (BinaryPacket<UserGameDataHouseOnInventoryResponse> packet)
  {
    // On a non-success result nothing advances, so the remaining load steps are never sent.
    DebugHelper.Log("[ResponseResult] : {0} / {1}", "UserGameDataHouseOnInventoryResponse", packet.Data.ResultNumber);

	  if (packet.Data.ResultNumber == (int)UserGameDataHouseOnInventoryResponse.Result.SUCCESS)
	  {
			// Each response stores the server's transaction serial so that the next request
			// carries it.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		  
		  if (m_list_HouseInfo.Count != 0)
		  {
			// Clears the list by removing from the end so that indices stay valid while it
			// shrinks.
			for (int i = m_list_HouseInfo.Count - 1; i >= 0; i--)
			{
				m_list_HouseInfo.RemoveAt (i);
			}
		  }

			for (int i = 0; i < packet.Data.HousesOnInventory.Count; i++)
			{
				HouseInfo	hinfo_This = new HouseInfo();
								
				hinfo_This.HouseId				=	packet.Data.HousesOnInventory[i].HouseId;
				hinfo_This.Level				=	packet.Data.HousesOnInventory[i].Level;
				hinfo_This.m_Desirability		=	packet.Data.HousesOnInventory[i].Exp;
				hinfo_This.StorageSlotKey		=	packet.Data.HousesOnInventory[i].StorageSlotKey;
				hinfo_This.IsBuilded			=	packet.Data.HousesOnInventory[i].IsBuilded;
				m_list_HouseInfo.Add(hinfo_This);


				int hinfo_This_MandUID = dbwrapper_House.GetMandrakeId(hinfo_This.HouseId);
			
				// MandrakeManager.m_list_MandInfo is not cleared here, so every load appends one
				// disabled entry per inventory house.
				MandrakeManager.m_list_MandInfo.Add(new MandrakeInfo(hinfo_This_MandUID));
				MandrakeManager.Disable(hinfo_This_MandUID);

				if (UserInfoManager.m_MandList.Exists(x => x.HouseId == hinfo_This.HouseId) == false)
				{
					UserInfoManager.m_MandList.Add(hinfo_This);
				}
		  }
		  m_Executor.ExecuteNext();
		  
	  }
	  else 
	  {
	  }
  }
  
  
  // ★ packet handler
  //
  // 플레이어 인벤토리 데이터를 로드한다.
  public static void response_UserGameDataFactoryOnInventoryRequest (BinaryPacket<UserGameDataFactoryOnInventoryResponse> packet)
  {
    DebugHelper.Log("[ResponseResult] : {0} / {1}", "UserGameDataFactoryOnInventoryResponse", packet.Data.ResultNumber);

	  if (packet.Data.ResultNumber == (int)UserGameDataFactoryOnInventoryResponse.Result.SUCCESS)
	  {
		  	Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		  	
		  	
		  	if (m_list_FactoryInfo.Count != 0)
		  	{
				for (int i = m_list_FactoryInfo.Count - 1; i >= 0; i--)
				{
					m_list_FactoryInfo.RemoveAt (i);
				}
		  	}
		  	
			for (int _Index = 0; _Index < packet.Data.FactoriesOnInventory.Count; _Index++)
			{
				FactoryInfo _Fdel = new FactoryInfo();
				_Fdel.m_UID				= packet.Data.FactoriesOnInventory[_Index].FactoryId;
				_Fdel.m_StorageSlotKey	= packet.Data.FactoriesOnInventory[_Index].StorageSlotKey;
				// The factory's queue size comes from the server's unlock wait queue count.
				_Fdel.m_QueueSize		= packet.Data.FactoriesOnInventory[_Index].UnlockWaitQueueCount;
				
				m_list_FactoryInfo.Add(_Fdel);
			}
	
			m_Executor.ExecuteNext();
	  }
	  else 
	  {
	  }
  }
  
	
	
  // ★ packet handler
  //
  // 플레이어 인벤토리 데이터를 로드한다.
  public static void response_UserGameDataDecoOnInventoryRequest (BinaryPacket<UserGameDataDecoOnInventoryResponse> packet)
  {
    DebugHelper.Log("[ResponseResult] : {0} / {1}", "UserGameDataDecoOnInventoryResponse", packet.Data.ResultNumber);

	  if (packet.Data.ResultNumber == (int)UserGameDataDecoOnInventoryResponse.Result.SUCCESS)
	  {
		Undisposables.m_NetworkManager.prop_TransactionSerial	=	packet.Data.TransactionSerial;
		  
		  // The deco slot limit arrives with this response and is later used by
		  // CheckRewardInventoryAvailable.
		  m_MaxSlot_Deco					=	packet.Data.MaxDecoInventorySlot;
		  
		  if (m_list_DecoInfo.Count != 0)
		  {
			for (int i = m_list_DecoInfo.Count - 1; i >= 0; i--)
			{
				m_list_DecoInfo.RemoveAt (i);
			}
		  }
			for (int _Index = 0; _Index < packet.Data.DecosOnInventory.Count; _Index++)
			{
				DecoInfo _Ddel = new DecoInfo();
				_Ddel.m_UID   				= packet.Data.DecosOnInventory[_Index].Id;
				_Ddel.m_Count 				= packet.Data.DecosOnInventory[_Index].Count;
				_Ddel.m_StorageSlotKey		= packet.Data.DecosOnInventory[_Index].StorageSlotKey;

				m_list_DecoInfo.Add(_Ddel);
			}
	
			m_Executor.ExecuteNext();
	  }
	  else 
	  {
	  }
  }
	
  // ★ packet handler
  //
  // 플레이어 인벤토리 데이터를 로드한다.
  public static void response_UserGameDataTilesOnInventoryRequest (BinaryPacket<UserGameDataTileOnInventoryResponse> packet)
  {
    DebugHelper.Log("[ResponseResult] : {0} / {1}", "UserGameDataTileOnInventoryResponse", packet.Data.ResultNumber);

	  if (packet.Data.ResultNumber == (int)UserGameDataTileOnInventoryResponse.Result.SUCCESS)
	  {
		Undisposables.m_NetworkManager.prop_TransactionSerial	=	packet.Data.TransactionSerial;
		  
		  // The tile slot limit is refreshed with each tile load, before the list is rebuilt.
		  m_MaxSlot_Tile					=	packet.Data.MaxTileInventorySlot;
		  
		  if (m_list_TileInfo.Count != 0)
		  {
			for (int i = m_list_TileInfo.Count - 1; i >= 0; i--)
			{
				m_list_TileInfo.RemoveAt (i);
			}
		  }
			
			for (int _Index = 0; _Index < packet.Data.TilesOnInventory.Count; _Index++)
			{
				TileInfo _Tdel 	= new TileInfo();
				_Tdel.m_UID   				= packet.Data.TilesOnInventory[_Index].Id;
				_Tdel.m_Count 				= packet.Data.TilesOnInventory[_Index].Count;
				_Tdel.m_StorageSlotKey		= packet.Data.TilesOnInventory[_Index].StorageSlotKey;
				
				m_list_TileInfo.Add(_Tdel);
			}
	
			m_Executor.ExecuteNext();
	  }
	  else 
	  {
	  }
  }

	
  public static void response_UserGameDataShopUnlockBookResquest(BinaryPacket<UserGameDataShopUnlockBookResponse> packet)
  {
		// No DebugHelper log here; success rebuilds all three unlock lists from bit lists.
		if (packet.Data.ResultNumber == (int)UserGameDataShopUnlockBookResponse.Result.SUCCESS)
	  	{
			Undisposables.m_NetworkManager.prop_TransactionSerial	=	packet.Data.TransactionSerial;

			OwlLibForUnity.BitList btlist_factory = packet.Data.FactoryUnlockBookBitList;
			if (m_listUnlock_Factories.Count != 0)
			{
				m_listUnlock_Factories.Clear();
			}

			SQLiteQuery sqResult_Factories = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Empty, false, "uid");
			while (sqResult_Factories.Step())
			{
				int uid = sqResult_Factories.GetInteger("uid");
				// Bit uid - 1 marks each table UID, so uid 1 is bit 0 and uid 4 is bit 3. Only
				// UIDs present in the local Factories table can be added.
				if (btlist_factory.IsEnable(uid - 1))
				{
					m_listUnlock_Factories.Add(uid);
				}
			}
			sqResult_Factories.Release();
			

			OwlLibForUnity.BitList btlist_tileset = packet.Data.TileSetUnlockBookBitList;
			if (m_listUnlock_TileSet.Count != 0)
			{
				m_listUnlock_TileSet.Clear();
			}

			SQLiteQuery sqResult_TileSets = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Empty, false, "uid");
			while (sqResult_TileSets.Step())
			{
				int uid = sqResult_TileSets.GetInteger("uid");
				if (btlist_tileset.IsEnable(uid - 1))
				{
					m_listUnlock_TileSet.Add(uid);
				}
			}
			sqResult_TileSets.Release();


			OwlLibForUnity.BitList btlist_decoset = packet.Data.DecoSetUnlockBookBitList;
			if (m_listUnlock_DecoSet.Count != 0)
			{
				m_listUnlock_DecoSet.Clear();
			}

			SQLiteQuery sqResult_DecoSets = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "DecoSets", string.Empty, false, "uid");
			while (sqResult_DecoSets.Step())
			{
				int uid = sqResult_DecoSets.GetInteger("uid");
				if (btlist_decoset.IsEnable(uid - 1))
				{
					m_listUnlock_DecoSet.Add(uid);
				}
			}
			sqResult_DecoSets.Release();


			// The caller's completion callback runs here, before the resource bag request that
			// ExecuteNext sends next.
			oncomplete_LoadInventory.Invoke(true);


			m_Executor.ExecuteNext();
	  	}
	  	else 
	  	{
	  	}
  }


  // ★ packet handler
  //
  // 플레이어 인벤토리 데이터를 로드한다.
  public static void response_UserGameDataResourceInventoryResponse (BinaryPacket<UserGameDataResourceInventoryResponse> packet)
  {
    // On success, copies the bag totals, capacity and level and rebuilds the resource list. It
    // then advances sschd_City's executor rather than m_Executor.
    DebugHelper.Log("[ResponseResult] : {0} / {1}", "UserGameDataResourceInventoryResponse", (UserGameDataResourceInventoryResponse.Result)packet.Data.ResultNumber);

	  if (packet.Data.ResultNumber == (int)UserGameDataResourceInventoryResponse.Result.SUCCESS)
	  {
			Undisposables.m_NetworkManager.prop_TransactionSerial	=	packet.Data.TransactionSerial;
				
			// Get Item Para....
			m_SellResource					=	packet.Data.SellResourceItem;
			// The server's total is kept as-is until the next local resource change recomputes it
			// from the list.
			m_Bag_CurrentItemCount			=	packet.Data.CurrentItemTotalCount;
			m_Bag_MaxItemCount				=	packet.Data.MaxItemTotalCount;
			m_bagExpansionCurrLevel			=	packet.Data.InvenoryLevel;
			
			// Clear Exist Items.... 
		  if (m_list_ResourceInfo.Count != 0)
		  {
			for (int i = m_list_ResourceInfo.Count - 1; i >= 0; i--)
			{
				m_list_ResourceInfo.RemoveAt (i);
			}
		  }
			
			// Get Para....
			foreach(UserItem iter_ResourceItem in packet.Data.ResourceItems)
			{
				ResourceInfo reb_This = new ResourceInfo ();
				
				reb_This.m_UID				= iter_ResourceItem.Id;
				reb_This.m_Count			= iter_ResourceItem.Count;
				reb_This.m_StorageSlotKey	= iter_ResourceItem.StorageSlotKey;
				
				m_list_ResourceInfo.Add (reb_This);
			}
			GameObject.Find("System").Seek(new string[] {"Tools", "SceneScheduler"}).GetComponent<sschd_City>().m_Executor.ExecuteNext();
	  }
	  else 
	  {
	  }
  }
	
	// -------------------------------------------------------------------------------------------
	// ● initialize

	private static void InitializeResourceBag ()
	{
		// Only the level-1 row is read, whatever the current expansion level.
		SQLiteQuery qr_Query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "BagExpansionCost", string.Format ("level={0}", 1), false, "currentslot");

		QueryBuilder.ConvinientBlock (qr_Query, () => {
			m_slotSize = qr_Query.GetInteger ("currentslot");
		});
	}


// Load inventory
	private static void LoadInventory_House(Execution.Delegate arg_Delegate)
	{
		// send
		UserGameDataHouseOnInventoryRequest reqData = default(UserGameDataHouseOnInventoryRequest);
		// The loaders do not use arg_Delegate; progress comes from the response handler, which
		// calls ExecuteNext on success.
		reqData.TransactionSerial				=	Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		Undisposables.m_NetworkManager.Send<UserGameDataHouseOnInventoryRequest, UserGameDataHouseOnInventoryResponse>(reqData, response_UserGameDataHouseOnInventoryRequest);
	}
	
	private static void LoadInventory_Factory(Execution.Delegate arg_Delegate)
	{
		// send
		UserGameDataFactoryOnInventoryRequest reqData = default(UserGameDataFactoryOnInventoryRequest);
		reqData.TransactionSerial	=	Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		Undisposables.m_NetworkManager.Send<UserGameDataFactoryOnInventoryRequest, UserGameDataFactoryOnInventoryResponse>(reqData, response_UserGameDataFactoryOnInventoryRequest);
	}
	
	private static void LoadInventory_Deco(Execution.Delegate arg_Delegate)
	{
		// send
		UserGameDataDecoOnInventoryRequest decoReqData = default(UserGameDataDecoOnInventoryRequest);
		decoReqData.TransactionSerial			=	Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		Undisposables.m_NetworkManager.Send<UserGameDataDecoOnInventoryRequest, UserGameDataDecoOnInventoryResponse>(decoReqData, response_UserGameDataDecoOnInventoryRequest);
	}
	
	private static void LoadInventory_Tile(Execution.Delegate arg_Delegate)
	{
		// send
		UserGameDataTileOnInventoryRequest reqData = default(UserGameDataTileOnInventoryRequest);
		reqData.TransactionSerial		=	Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		Undisposables.m_NetworkManager.Send<UserGameDataTileOnInventoryRequest, UserGameDataTileOnInventoryResponse>(reqData, response_UserGameDataTilesOnInventoryRequest);
	}
  	
	private static void LoadUnlockedItems(Execution.Delegate arg_Delegate)
	{
		// send
		UserGameDataShopUnlockBookRequest reqData = default(UserGameDataShopUnlockBookRequest);
		reqData.TransactionSerial		=	Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		Undisposables.m_NetworkManager.Send<UserGameDataShopUnlockBookRequest, UserGameDataShopUnlockBookResponse>(reqData, response_UserGameDataShopUnlockBookResquest);
	}
	
	private static void LoadResourceBag (Execution.Delegate arg_Delegate)
	{
		// send
		UserGameDataResourceInventoryRequest reqData = default(UserGameDataResourceInventoryRequest);
		reqData.TransactionSerial				=	Undisposables.m_NetworkManager.prop_TransactionSerial;
		
		Undisposables.m_NetworkManager.Send<UserGameDataResourceInventoryRequest, UserGameDataResourceInventoryResponse>(reqData, response_UserGameDataResourceInventoryResponse);
	}
	
	// Level Procedure.
	private static void response_InventoryUpgradeResponse (BinaryPacket<ResourceInventoryUpgradeResponse> packet)
	{
		// Applies a successful bag upgrade: the new level and capacity replace the old ones, and
		// the user info view is refreshed.
		if (packet.Data.ResultNumber == (int)ResourceInventoryUpgradeResponse.Result.SUCCESS)
		{
			MessageBoxManager.ShowToastMessageBox("재료가방 확장을 완료하였습니다.");

			Undisposables.m_NetworkManager.prop_TransactionSerial	=	packet.Data.TransactionSerial;
			
			// Assign New Data.
			m_bagExpansionCurrLevel		=	packet.Data.ResourceInventoryLevel;
			m_Bag_MaxItemCount			=	packet.Data.MaxResourceItemCountCapacity;

			// ChangedCurrency carries the resulting balance, which is assigned rather than added;
			// any cost type other than COIN is written to cash.
			if (packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
			{
				UserInfoManager.prop_Coin					=	packet.Data.ChangedCurrency.Cost;
			}
			else
			{
				UserInfoManager.prop_Cash					=	packet.Data.ChangedCurrency.Cost;
			}

			GameObject.Find("UI").Seek(new string[] {"rootview_UserInfo"}).GetComponent<rootview_UserInfo> ().Refresh ();


		}
		else
		{
		}
	}
}
