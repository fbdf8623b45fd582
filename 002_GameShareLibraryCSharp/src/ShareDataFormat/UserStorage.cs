/*
 * Protobuf data contracts for stored items, costs, storage slots and their positions, reward slots
 * and small result units, with IsEmpty helpers that define an unused entry. UserRewardSlot is the
 * base of UserHouseOnInventory, so a field typed UserRewardSlot can carry that subtype.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	/// <summary>보관 슬롯의 아이템</summary>
	[ProtoContract]
	public class UserItem
	{
		[ProtoMember(1)] public int Id;
		[ProtoMember(2)] public int Count;
		[ProtoMember(3)] public int StorageSlotKey;

		/// <summary>
		/// protobuf-net creates instances through a parameterless constructor by default, and
		/// declaring the other constructor removes C#'s implicit one.
		/// </summary>
		public UserItem() { }
		public UserItem(int arg_StorageSlotKey, int arg_Id, int arg_Count) { StorageSlotKey = arg_StorageSlotKey; Id = arg_Id; Count = arg_Count; }

		/// <summary>
		/// Either zero means empty: Id 5 with Count 0 is empty, and so is Id 0 with Count 3.
		/// </summary>
		public bool IsEmpty() { return Id == 0 || Count == 0; }
	}

	/// <summary>비용 (재화 종류와 양)</summary>
	[ProtoContract]
	public struct UserCost
	{
		[ProtoMember(1)] public CostTypes CostType;
		[ProtoMember(2)] public int Cost;

		public UserCost(CostTypes arg_CostType, int arg_Cost) { CostType = arg_CostType; Cost = arg_Cost; }
	}

	[ProtoContract]
	public class UserStorageSlot
	{
		[ProtoMember(1)] public StorageTypes StorageType;
		[ProtoMember(2)] public int Id;
		[ProtoMember(3)] public int Count;
		[ProtoMember(4)] public int StorageSlotKey;
	}

	[ProtoContract]
	public class UserStorageSlotGroup<T>
	{
		[ProtoMember(1)] public List<T> UserStorageSlots = new List<T>();
	}

	[ProtoContract]
	public class UserStorageSlotPosition
	{
		[ProtoMember(1)] public StorageTypes StorageType;
		[ProtoMember(2)] public int StorageSlotKey;

		public UserStorageSlotPosition() { }
		public UserStorageSlotPosition(StorageTypes arg_StorageType, int arg_StorageSlotKey) { StorageType = arg_StorageType; StorageSlotKey = arg_StorageSlotKey; }
	}

	/// <summary>보상 슬롯. 집 보상은 UserHouseOnInventory 로 온다.</summary>
	[ProtoContract]
	[ProtoInclude(100, typeof(UserHouseOnInventory))]
	public class UserRewardSlot
	{
		/// <summary>
		/// The subtype's fields travel in a nested message under field 100, so its own numbers 1 to
		/// 4 do not clash with these.
		/// </summary>
		[ProtoMember(1)] public RewardTypes RewardType;
		[ProtoMember(2)] public int ItemId;
		[ProtoMember(3)] public int ItemCount;
		[ProtoMember(4)] public int StorageSlotKey;
	}

	[ProtoContract]
	public class RewardNormalTypeResultUnit
	{
		[ProtoMember(1)] public UserRewardSlot AcquireRewardSlot;
		[ProtoMember(2)] public bool IsNeedSystemGiftRefresh;

		/// <summary>
		/// A missing slot and a NONE reward type both count as empty.
		/// </summary>
		public bool IsEmpty() { return AcquireRewardSlot == null || AcquireRewardSlot.RewardType == RewardTypes.NONE; }
	}

	[ProtoContract]
	public class ConsumableItemConsumUnit
	{
		[ProtoMember(1)] public UserItem UsedConsumableItem;
	}

	/// <summary>판매 등록한 자원</summary>
	[ProtoContract]
	public struct UserSellResourceItem
	{
		[ProtoMember(1)] public int ResourceItemId;
		[ProtoMember(2)] public int ResourceItemCount;
		[ProtoMember(3)] public int RewardCoin;
		[ProtoMember(4)] public TimeSpan LeftTime;

		/// <summary>
		/// Only the id is checked; count, coin and time are ignored.
		/// </summary>
		public bool IsEmpty() { return ResourceItemId == 0; }
	}

	[ProtoContract]
	public class UserCoolDownSlotData
	{
		[ProtoMember(1)] public int SlotId;
		[ProtoMember(2)] public TimeSpan CoolDownLeftTime;
	}
}

namespace VELROVIK.ShareDataFormat.Condition { }
namespace VELROVIK.ShareDataFormat.Reward { }
