/*
 * Protobuf data contracts for running quests, treasure runs with their checkpoints, repeat events,
 * shop event products, mailbox gifts and notices. Remaining times are TimeSpan values, while
 * SystemNotice carries a DateTime start. A gift stores a RewardTypes value with an item id and
 * count instead of a UserRewardSlot.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public class UserRunningQuest
	{
		[ProtoMember(1)] public int QuestId;
		/// <summary>
		/// Initialized so that a message with no entries leaves an empty list rather than null; the
		/// other lists in this file do the same.
		/// </summary>
		[ProtoMember(2)] public List<int> CompleteConditionState = new List<int>();
	}

	[ProtoContract]
	public class UserRunningTreasure
	{
		/// <summary>보물 찾기 체크 포인트와 그 보상</summary>
		[ProtoContract]
		public class UserTreasureCheckPoint
		{
			[ProtoMember(1)] public int TreasureCheckPointSubId;
			/// <summary>
			/// Typed as UserRewardSlot, so through that class's ProtoInclude this may arrive as a
			/// UserHouseOnInventory.
			/// </summary>
			[ProtoMember(2)] public UserRewardSlot TreasureRewardSlot;
		}

		[ProtoMember(1)] public int TreasureUid;
		[ProtoMember(2)] public TimeSpan CompleteLeftTime;
		[ProtoMember(3)] public int TreasureCheckPointGroupId;
		[ProtoMember(4)] public List<int> TreasureHouseIdList = new List<int>();
		[ProtoMember(5)] public List<UserTreasureCheckPoint> TreasureCheckPointList = new List<UserTreasureCheckPoint>();
	}

	[ProtoContract]
	public class UserTreasureEventState
	{
		[ProtoMember(1)] public int TreasureUid;
		[ProtoMember(2)] public int EventTreasureKey;
		[ProtoMember(3)] public int MaxRepeatCount;
		[ProtoMember(4)] public int CurrentRepeatCount;
		[ProtoMember(5)] public TimeSpan EventLeftTime;
	}

	[ProtoContract]
	public class UserMerchantWandererQuest
	{
		[ProtoMember(1)] public int QuestId;
	}

	[ProtoContract]
	public class UserCashShopEventProduct
	{
		[ProtoMember(1)] public int CashShopProductUid;
		[ProtoMember(2)] public CashShopProductTableTypes CashShopProductTableType;
		[ProtoMember(3)] public TimeSpan EventLeftTime;
	}

	/// <summary>우편함의 선물</summary>
	[ProtoContract]
	public class SystemGift
	{
		[ProtoMember(1)] public long GiftKey;
		[ProtoMember(2)] public string SenderName;
		[ProtoMember(3)] public string Message;
		[ProtoMember(4)] public RewardTypes RewardType;
		[ProtoMember(5)] public int ItemId;
		[ProtoMember(6)] public int ItemCount;
		[ProtoMember(7)] public bool IsExpire;
		[ProtoMember(8)] public TimeSpan ExpireDate;
	}

	[ProtoContract]
	public class SystemNotice
	{
		[ProtoMember(1)] public long NoticeKey;
		[ProtoMember(2)] public NoticeTypes NoticeType;
		[ProtoMember(3)] public string Message;
		[ProtoMember(4)] public DateTime NoticeStartTime;
		[ProtoMember(5)] public int OpenType;
		[ProtoMember(6)] public string OpenParameter;
	}
}
