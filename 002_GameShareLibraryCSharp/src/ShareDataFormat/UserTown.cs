/*
 * Protobuf data contracts describing a town: the map grid and its pieces, buildings placed on it
 * or held in inventory, factory production queues, upgrade timers, experience results and avatar
 * parts. UserTownInfomation gathers the town hall, map size, pieces, factories and houses into one
 * message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>친구 마을 정보 (FriendUserTownInfoResponse.UserTownInfomationBytes 를 풀어서 얻는다)</summary>
	[ProtoContract]
	public class UserTownInfomation
	{
		[ProtoMember(1)] public UserTownHallData TownHallData;
		[ProtoMember(2)] public UserTileSize MapSize;
		/// <summary>
		/// Lists start empty, so a list that is not sent deserializes as empty, not null.
		/// </summary>
		[ProtoMember(3)] public List<UserMapPiece> MapPieces = new List<UserMapPiece>();
		[ProtoMember(4)] public List<UserBasicFactoryData> BasicFactories = new List<UserBasicFactoryData>();
		[ProtoMember(5)] public List<UserFactoryOnMap> FactoriesOnMap = new List<UserFactoryOnMap>();
		[ProtoMember(6)] public List<UserHouseOnMap> HousesOnMap = new List<UserHouseOnMap>();
	}

	[ProtoContract]
	public class UserTownHallData
	{
		/// <summary>
		/// UserTownHallData, UserTreasureHallData and UserMerchantWandererHouse share fields 1 to 3
		/// with the same types; only the town hall adds field 4.
		/// </summary>
		[ProtoMember(1)] public int Level;
		[ProtoMember(2)] public bool IsUpgrading;
		[ProtoMember(3)] public TimeSpan UpgradeLeftTime;
		[ProtoMember(4)] public TimeSpan MakeCoinLeftTime;
	}

	[ProtoContract]
	public class UserTreasureHallData
	{
		[ProtoMember(1)] public int Level;
		[ProtoMember(2)] public bool IsUpgrading;
		[ProtoMember(3)] public TimeSpan UpgradeLeftTime;
	}

	[ProtoContract]
	public class UserMerchantWandererHouse
	{
		[ProtoMember(1)] public int Level;
		[ProtoMember(2)] public bool IsUpgrading;
		[ProtoMember(3)] public TimeSpan UpgradeLeftTime;
	}

	[ProtoContract]
	public class UserTileSize
	{
		[ProtoMember(1)] public int Width;
		[ProtoMember(2)] public int Height;
	}

	[ProtoContract]
	public class UserMapPiece
	{
		[ProtoMember(1)] public int MapPieceIndex;
		[ProtoMember(2)] public int TileId;
		[ProtoMember(3)] public bool TileReverse;
		[ProtoMember(4)] public BuildingTypes BuildingType;
		[ProtoMember(5)] public int BuildingId;
		[ProtoMember(6)] public bool BuildingReverse;

		/// <summary>
		/// A tile counts as empty when TileId is 0, whatever its reverse flag.
		/// </summary>
		public bool IsEmptyTile() { return TileId == 0; }
		/// <summary>
		/// Either test is enough: a piece with a BuildingType set but BuildingId 0 has no building.
		/// </summary>
		public bool IsEmptyBuilding() { return BuildingType == BuildingTypes.NONE || BuildingId == 0; }
	}

	[ProtoContract]
	public class UserHouseOnMap
	{
		[ProtoMember(1)] public int HouseId;
		[ProtoMember(2)] public int Level;
		[ProtoMember(3)] public int Exp;
		[ProtoMember(4)] public int MapStorageSlotKey;
		[ProtoMember(5)] public bool IsBuildState;
		[ProtoMember(6)] public TimeSpan BuildCompleteLeftTime;
		[ProtoMember(7)] public TimeSpan NextQuestAcquireLeftTime;
		/// <summary>
		/// Reuses UserItem, so each condition carries an id, a count and a storage slot key.
		/// </summary>
		[ProtoMember(8)] public List<UserItem> QuestConditions = new List<UserItem>();
		[ProtoMember(9)] public int QuestConditionTag;
	}

	/// <summary>인벤토리의 집 (보상으로 받을 때는 UserRewardSlot 으로 온다)</summary>
	[ProtoContract]
	public class UserHouseOnInventory : UserRewardSlot
	{
		/// <summary>
		/// These numbers restart at 1 without clashing with UserRewardSlot's fields, because the
		/// subtype is written as its own nested message.
		/// </summary>
		[ProtoMember(1)] public int HouseId;
		[ProtoMember(2)] public int Level;
		[ProtoMember(3)] public int Exp;
		[ProtoMember(4)] public bool IsBuilded;
	}

	[ProtoContract]
	public class UserFactoryOnMap
	{
		[ProtoMember(1)] public int FactoryId;
		[ProtoMember(2)] public int MapStorageSlotKey;
		[ProtoMember(3)] public bool IsBuildState;
		[ProtoMember(4)] public TimeSpan BuildCompleteLeftTime;
		[ProtoMember(5)] public int UnlockWaitingQueueCount;
		/// <summary>
		/// Each queued entry pairs a resource item id with its own completion time.
		/// </summary>
		[ProtoMember(6)] public List<UserFactoryMakeItem> MakeItemQueue = new List<UserFactoryMakeItem>();
	}

	[ProtoContract]
	public class UserFactoryOnInventory
	{
		[ProtoMember(1)] public int FactoryId;
		[ProtoMember(2)] public int StorageSlotKey;
		[ProtoMember(3)] public int UnlockWaitQueueCount;
	}

	/// <summary>공장에서 만들고 있는 아이템</summary>
	[ProtoContract]
	public class UserFactoryMakeItem
	{
		[ProtoMember(1)] public int MakeResourceItemId;
		[ProtoMember(2)] public TimeSpan CompleteLeftTime;
	}

	[ProtoContract]
	public class UserBasicFactoryData
	{
		[ProtoMember(1)] public int BasicFactoryId;
		[ProtoMember(2)] public int Level;
		[ProtoMember(3)] public int CompletedResourceItemCount;
		[ProtoMember(4)] public int MaxMakeStorage;
		[ProtoMember(5)] public TimeSpan OneOfMakeItemTime;
		[ProtoMember(6)] public TimeSpan CurrentCompleteMakeItemLeftTime;
	}

	[ProtoContract]
	public class UserHouseIncreaseExp
	{
		[ProtoMember(1)] public int AcquireCoin;
		[ProtoMember(2)] public int AcquireCash;
		[ProtoMember(3)] public bool IsChangedLevel;
		[ProtoMember(4)] public UserHouseOnMap HouseOnMap;
		/// <summary>
		/// May be null or hold a NONE reward, and its IsEmpty reports both as empty.
		/// </summary>
		[ProtoMember(5)] public RewardNormalTypeResultUnit HouseLevelupReward;
	}

	[ProtoContract]
	public class UserCharacterIncreaseExp
	{
		/// <summary>
		/// Shares fields 1 to 3 with UserHouseIncreaseExp; this class carries level and exp
		/// directly, where the house version nests a whole UserHouseOnMap.
		/// </summary>
		[ProtoMember(1)] public int AcquireCoin;
		[ProtoMember(2)] public int AcquireCash;
		[ProtoMember(3)] public bool IsChangedLevel;
		[ProtoMember(4)] public int CharacterLevel;
		[ProtoMember(5)] public int CharacterExp;
	}

	[ProtoContract]
	public class UserAvataData
	{
		/// <summary>
		/// Numbering differs from the avatar fields in the friend lists: Hair is 2 and Face is 3
		/// here.
		/// </summary>
		[ProtoMember(1)] public int Dress;
		[ProtoMember(2)] public int Hair;
		[ProtoMember(3)] public int Face;
		[ProtoMember(4)] public int FaceAccesory;
		[ProtoMember(5)] public int Hat;
		[ProtoMember(6)] public int Gear;
	}
}
