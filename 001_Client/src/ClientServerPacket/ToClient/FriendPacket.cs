/*
 * Declares the protobuf replies for the friend system: sending, listing and confirming friend
 * requests, nominations and their rewards, gifts, removal, guest-book posts, giving and receiving
 * help, and friend-count queries and upgrades. Every struct puts ResultNumber at tag 1 and
 * TransactionSerial at tag 2, with reply-specific data from tag 3 on, and reports a constant
 * packet_id that is not serialized. Most structs also expose a constant IsTransactionable flag
 * outside the tagged set. It returns true only in the nomination and max-count replies and is
 * absent from the two reward-claiming replies. List properties create an empty list on first read
 * instead of returning null.
 */
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToClient
{
	using ProtoBuf;

	/// <summary>
	/// Reply to sending a friend request. It carries nothing beyond the result code and serial.
	/// </summary>
	[ProtoContract]
	public struct FriendUserHopeResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 115; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_HOPE_LIMIT					= 6601,		//오늘의 친구 맺기 갯수 제한
			FRIEND_LIMIT_OVER					= 6602,		//유저의 친구 한도 제한
			FRIEND_HOPE_WAIT					= 6619,		//지금 친구 신청 중입니다.
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		#endregion IPacketData멤버

		/// <summary>
		/// Constant with no backing field or tag, so it never reaches the wire and every instance
		/// answers false.
		/// </summary>
		public bool IsTransactionable { get { return false; } }
	}

	[ProtoContract]
	public struct FriendUserHopeListViewResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 116; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// Null in a default struct until the getter below fills it.
		/// </summary>
		private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendHopeList> userFriendHopeList;
		[ProtoMember(3)]
		public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendHopeList> UserFriendHopeList
		{
			// The ?? assignment creates an empty list the first time the property is read, so
			// readers never get null. Because this is a struct, a read on a copy (for example, a
			// value returned from a method) stores the new list in the copy, and the original
			// field stays null.
			get { return this.userFriendHopeList ?? (this.userFriendHopeList = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendHopeList>()); }
			set { this.userFriendHopeList = value; }
		}
		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }

	}

	/// <summary>
	/// Reply to accepting a friend request. Here 6621 means the caller's own limit and 6602 means
	/// the other user's limit, whereas FriendUserHopeResponse uses 6602 for the caller's limit.
	/// Which limit a 6602 refers to therefore depends on which reply carried it.
	/// </summary>
	[ProtoContract]
	public struct FriendUserHopeConfirmResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 117; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_MY_LIMIT_OVER				= 6621,		//자신의 친구 한도 오버
			FRIEND_LIMIT_OVER					= 6602,		//상대방의 친구 한도 오버
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Reply to naming a nominator. CurrentCash at tag 3 is a public field and is serialized the
	/// same way as the properties.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNominationResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 119; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_NOMINATION_INVALID_INFO		= 6603,		//추천인 ID 정보 부정확
			FRIEND_NOMINATION_REWARD_INSERT_FAILED = 6604,	//추천인 결과 저장 실패

		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public int CurrentCash;

		#endregion IPacketData멤버

		/// <summary>
		/// Returns true, unlike most replies in this file. It is a constant with no tag, so it
		/// never travels in the message.
		/// </summary>
		public bool IsTransactionable { get { return true; } }
	}

	/// <summary>
	/// Declared after the reply with id 119, yet it reports 118. Ids come only from packet_id, not
	/// from where a struct sits in the file.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNominationCheckResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 118; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public int NominationCount;

		private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendNominationRewardList> nominationRewardList;
		[ProtoMember(4)]
		public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserFriendNominationRewardList> NominationRewardList
		{
			// Same lazy creation as the other list getters: an empty list is returned rather than
			// null, with the same struct-copy caveat.
			get { return this.nominationRewardList ?? (this.nominationRewardList = new System.Collections.Generic.List<UserFriendNominationRewardList>()); }
			set { this.nominationRewardList = value; }
		}

		/// <summary>
		/// Lowercase public field at tag 5. Renaming it would not change the wire format, because
		/// protobuf-net matches fields by tag number.
		/// </summary>
		[ProtoMember(5)]
		public bool isNominationUse;
		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Reply to claiming nomination rewards. It has no IsTransactionable member, and its Result
	/// table skips code 2, jumping from UNKOWN_FAILED to UPDATE_FAILED at 1012.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNominationGetItemResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 120; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			UPDATE_FAILED						= 1012,
			FRIEND_NOMINATION_REWARD_ALREADY_INFO = 6605,	//이미 갱신된 정보
			FRIEND_NOMINATION_REWARD_NOT_EXIST	= 6606,		//존재하지 않는 정보
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		private System.Collections.Generic.List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> rewardUnitList;
		[ProtoMember(3)]
		public System.Collections.Generic.List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> RewardUnitList
		{
			// Creates an empty list on first read when nothing was assigned, so callers can
			// iterate it without a null check.
			get { return this.rewardUnitList ?? (this.rewardUnitList = new System.Collections.Generic.List<RewardNormalTypeResultUnit>()); }
			set { this.rewardUnitList = value; }
		}

		#endregion IPacketData멤버

	}


	[ProtoContract]
	public struct FriendUserGiveItemResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 121; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_GIVE_ITEM_FAILED_TIME		= 6607,		//선물 가능 시간 체크
			FRIEND_GIVE_ITEM_FAULED_ACCEPT		= 6608,		//선물 가능 횟수 체크
			FRIEND_GIVE_ITEM_NOT_FRIEND			= 6609,		//친구가 아님
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Reply to receiving a friend's gift. It reuses code 6606 and the name
	/// FRIEND_NOMINATION_REWARD_NOT_EXIST from the nomination reward reply, but this table's own
	/// comment attaches it to gift information.
	/// </summary>
	[ProtoContract]
	public struct FriendUserAcceptGetItemResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 122; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			UPDATE_FAILED						= 1012,
			FRIEND_ACCEPT_ITEM_FAILED_ACCEPT	= 6610,		//수락 횟수 체크
			FRIEND_NOMINATION_REWARD_NOT_EXIST	= 6606,		//선물 정보 체크
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		private System.Collections.Generic.List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> rewardUnitList;
		[ProtoMember(3)]
		public System.Collections.Generic.List<VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> RewardUnitList
		{
			get { return this.rewardUnitList ?? (this.rewardUnitList = new System.Collections.Generic.List<RewardNormalTypeResultUnit>()); }
			set { this.rewardUnitList = value; }
		}

		#endregion IPacketData멤버

	}

	/// <summary>
	/// Reply to removing a friend. It reuses 6609 from FriendUserGiveItemResponse, so the same code
	/// reports a non-friend target in both replies.
	/// </summary>
	[ProtoContract]
	public struct FriendUserRemoveResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 123; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_GIVE_ITEM_NOT_FRIEND			= 6609,		//친구가 아님
			FRIEND_REMOVE_TIME					= 6611,		//친구 취소 시간 체크
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Reply to a guest-book post, which can fail with COIN_NOT_ENOUGH. The currency spent and the
	/// resulting currency are public UserCost fields at tags 3 and 4.
	/// </summary>
	[ProtoContract]
	public struct FriendUserGuestBookWriteResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 124; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_GUEST_BOOK_WRITE_TIME_LIMIT	= 6612,		//방명록 작성 시간 체크
			FRIEND_GUEST_BOOK_WRITE_NOT_FRIEND	= 6613,		//상대가 친구가 아님
			COIN_NOT_ENOUGH						= 5050,		//코인이 부족
			FRIEND_GUEST_BOOK_WRITE_BAD_TEXT	= 6622,		//입력된 텍스트가 유효하지 않음
			FRIEND_GUEST_BOOK_WRITE_LIMIT_TEXT	= 6626,		//방명록 허용된 최대 메세지 길이를 초과함.
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public UserCost UsedCurrency;

		[ProtoMember(4)]
		public UserCost ChangedCurrency;
		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Reply to a help-availability check. It reports id 137 although it is declared before the 136
	/// reply, and it mixes a public TimeSpan field at tag 3 with a property over a private bool at
	/// tag 4.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMandGiveHelpCheckResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 137; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// protobuf-net encodes TimeSpan with its own built-in format rather than a single scalar,
		/// so whoever reads tag 3 must decode it with the same library.
		/// </summary>
		[ProtoMember(3)]
		public System.TimeSpan HelpTime;

		private bool isHelpCheck;
		[ProtoMember(4)]
		public bool IsHelpCheck
		{
			get { return this.isHelpCheck; }
			set { this.isHelpCheck = value; }
		}
		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Reply to giving a friend help. AcquireCurrency and ChangedCurrency sit at tags 3 and 4.
	/// HOUSE_NOT_EXIST (5803) is the only house-related code in this file.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMandGiveHelpResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 136; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_MAND_GIVE_HELP_NOT_FRIEND	= 6614,		//상대가 친구가 아님
			FRIEND_MAND_GIVE_HELP_FAILED_TIME	= 6615,		//도움 주기 가능 시간 체크
			HOUSE_NOT_EXIST						= 5803,
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public UserCost AcquireCurrency;

		[ProtoMember(4)]
		public UserCost ChangedCurrency;
		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	} 

	/// <summary>
	/// Uses the same currency pair at the same tags as the give-help reply, with a single
	/// time-window failure code.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMandAcceptHelpResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 138; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_MAND_ACCEPT_HELP_FAILED_TIME	= 6617,		//도움받기 가능 시간 체크
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public UserCost AcquireCurrency;

		[ProtoMember(4)]
		public UserCost ChangedCurrency;
		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Snapshot of friend counts and the nomination key. All three are public fields at tags 3 to 5
	/// and read as 0 when the reply is built without them.
	/// </summary>
	[ProtoContract]
	public struct FriendUserNowInfoResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 140; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			FRIEND_NOT_USER_KEY					= 6620,
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public int NowFriendCount;

		[ProtoMember(4)]
		public int MaxFriendCount;

		[ProtoMember(5)]
		public long NominationKey;

		#endregion IPacketData멤버

		public bool IsTransactionable { get { return false; } }
	}

	/// <summary>
	/// Reply to raising the friend cap. CurrentCash at tag 3 and MaxFriendCount at tag 4 carry the
	/// cash balance and the friend cap.
	/// </summary>
	[ProtoContract]
	public struct FriendUserMaxCountPlusResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 141; }
		}

		public enum Result
		{
			SUCCESS								= 0,
			UNKOWN_FAILED						= 1,
			INVALID_INPUT_PARAMETER				= 2,
			CASH_NOT_ENOUGH						= 5100,		//캐시 부족
			FRIEND_MAX_COUNT_PLUS_LIMIT			= 6623,
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public int CurrentCash;

		[ProtoMember(4)]
		public int MaxFriendCount;
		#endregion IPacketData멤버

		/// <summary>
		/// Returns true, like FriendUserNominationResponse. These are the only two replies in this
		/// file with this flag set, and both also carry CurrentCash.
		/// </summary>
		public bool IsTransactionable { get { return true; } }
	}
}
