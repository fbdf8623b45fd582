/*
 * Enums for storage places, reward kinds and notice kinds, plus helpers that test an error range
 * and map a reward kind to its storage place. Many members are aliases that share a value with
 * another member.
 */
namespace VELROVIK
{
	/// <summary>아이템이 들어가는 보관 장소 (UserStorageSlot.StorageType)</summary>
	public enum StorageTypes
	{
		NONE = 0,
		STORAGETYPE_USERCURRENCY = 1,
		STORAGETYPE_USERRESOURCEITEM = 2,
		STORAGETYPE_USERSKIN = 3,
		STORAGETYPE_USERHOUSEONINVENTORY = 4,
		STORAGETYPE_USERFACTORYONINVENTORY = 5,
		STORAGETYPE_USERDECOONINVENTORY = 6,
		STORAGETYPE_USERTILESETONINVENTORY = 7,
		/// <summary>
		/// Several aliases below, StoreDecoHouse and HERE_MAP among them, point at this value.
		/// </summary>
		House = 8,	// 맵 위의 집
		STORAGETYPE_CONSUMABLE = 9,
		// 004 의 다른 판들이 쓰는 이름 (같은 뜻은 같은 값, 한 switch 에 함께 나오는 이름은 다른 값)
		None = NONE,
		Currency = STORAGETYPE_USERCURRENCY,
		GOLD = STORAGETYPE_USERCURRENCY,
		Resource = STORAGETYPE_USERRESOURCEITEM,
		GOLD_RESOURCE = STORAGETYPE_USERRESOURCEITEM,
		Consumable = STORAGETYPE_CONSUMABLE,
		HousingObject = STORAGETYPE_USERHOUSEONINVENTORY,
		FactoryObject = STORAGETYPE_USERFACTORYONINVENTORY,
		FieldObject = STORAGETYPE_USERDECOONINVENTORY,
		FieldTile = STORAGETYPE_USERTILESETONINVENTORY,
		StoreDecoHouse = House,
		StoreDecoFactory = 10,
		StoreDecoField = 11,
		StoreDecoFieldTile = 12,
		Ecopoint = 13,
		MyDecorationSet = 14,
		Item = 15,
		ITEM = Item,
		SILVER_RESOURCE = 16,
		COPPER_RESOURCE = 17,
		STEEL_RESOURCE = 18,
		PLASTIC_RESOURCE = 19,
		PLANT_RESOURCE = 20,
		MEDICINE = 21,
		HERE_MAP = House,
		HERE_INVENTORY = STORAGETYPE_USERHOUSEONINVENTORY,
		HERE_MAP_SJV_SET = 22,
		HERE_INVENTORY_SJV_SET = 23,
		HERE_INVENTORY_SJV_RES = STORAGETYPE_USERRESOURCEITEM,
		HERE_MAP_SJV_CATEGORY = 24,
		HERE_MAP_SJV_TILE = 25,
	}

	/// <summary>보상 종류 (UserRewardSlot.RewardType)</summary>
	public enum RewardTypes
	{
		NONE = 0,
		CURRENCY = 1,
		RESOURCE = 2,
		SKIN = 3,
		FACTORY = 4,
		DECO = 5,
		TILESET = 6,
		HOUSE = 7,
		EXP = 8,
		/// <summary>
		/// Values 9 and 10 are unused; CONSUMABLE is 11.
		/// </summary>
		CONSUMABLE = 11,
		C_None = NONE,
		MANDRAKE = HOUSE,
		CONSUMPTION = CONSUMABLE,
		None = NONE,
		Currency = CURRENCY,
		Cash = CURRENCY,
		Resource = RESOURCE,
		Consumable = CONSUMABLE,
		ConsumableSingle = CONSUMABLE,
		StoreDecoHouse = HOUSE,
		HousePoint = HOUSE,
		StoreDecoFactory = FACTORY,
		FactoryPoint = FACTORY,
		StoreDecoField = DECO,
		DecoPiece = DECO,
		StoreDecoFieldTile = TILESET,
		TilePiece = TILESET,
		Ecopoint = 12,
		Mandrake = 13,
		StoreDecoWall = 14,
		Item = 15,
		ConsumablePiece = 16,
	}

	public enum NoticeTypes
	{
		NONE = 0,
		New = 1,
	}

	public static class CustomEnumFunction
	{
		/// <summary>HTTP 요청의 WebExceptionStatus 결과 (50000 + status)</summary>
		public static bool IsWebException(ErrorNumbers arg_Number)
		{
			// Inclusive on both ends, so WEB_EXCEPTION itself counts.
			return arg_Number >= ErrorNumbers.WEB_EXCEPTION && arg_Number <= ErrorNumbers.REQUEST_PROHIBITED_BYPROXY;
		}

		public static StorageTypes RewardTypeToStorageType(RewardTypes arg_Type)
		{
			// Aliases map like their targets: Cash is CURRENCY and MANDRAKE is HOUSE, so both find
			// a storage place, but Mandrake is 13 and gets NONE, as do NONE, EXP and Ecopoint
			// through ConsumablePiece.
			switch (arg_Type)
			{
				case RewardTypes.CURRENCY: return StorageTypes.STORAGETYPE_USERCURRENCY;
				case RewardTypes.RESOURCE: return StorageTypes.STORAGETYPE_USERRESOURCEITEM;
				case RewardTypes.SKIN: return StorageTypes.STORAGETYPE_USERSKIN;
				case RewardTypes.FACTORY: return StorageTypes.STORAGETYPE_USERFACTORYONINVENTORY;
				case RewardTypes.DECO: return StorageTypes.STORAGETYPE_USERDECOONINVENTORY;
				case RewardTypes.TILESET: return StorageTypes.STORAGETYPE_USERTILESETONINVENTORY;
				case RewardTypes.HOUSE: return StorageTypes.STORAGETYPE_USERHOUSEONINVENTORY;
				case RewardTypes.CONSUMABLE: return StorageTypes.STORAGETYPE_CONSUMABLE;
				default: return StorageTypes.NONE;
			}
		}

		public static StorageTypes GetStorageSlotType(RewardTypes arg_Type)
		{
			// Gives the same result as RewardTypeToStorageType for every input.
			return RewardTypeToStorageType(arg_Type);
		}
	}
}
