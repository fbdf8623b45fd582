/*
 * Declares the protobuf replies the server sends for character edits (gender, personality,
 * self-introduction and appearance) and for coupon redemption. Each struct pairs a constant
 * packet_id with a nested Result code table and a set of tagged fields. In every struct here,
 * ResultNumber is tag 1 and TransactionSerial is tag 2, and the values that changed start at tag
 * 3. The structs hold no logic, so the wire layout depends only on the ProtoMember numbers, not on
 * member names or declaration order.
 */
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using ProtoBuf;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Reply to a gender change. A default instance has ResultNumber 0, which equals
	/// Result.SUCCESS, so a reply whose result is never assigned carries the success code.
	/// </summary>
	[ProtoContract]
	public struct ChangeGenderResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		/// <summary>
		/// Returns the constant 107 and has no backing field or ProtoMember tag, so it is never
		/// written into the message and every instance reports the same id.
		/// </summary>
		public int packet_id
		{
			get { return 107; }
		}

		/// <summary>
		/// ResultNumber is a plain int, so this table is a convention and not a type constraint.
		/// Because each value is explicit, declaration order does not matter: 6500 is listed before
		/// 5100 and both values stay as written.
		/// </summary>
		public enum Result
		{
			SUCCESS						= 0,
			UNKOWN_FAILED				= 1,
			INVALID_INPUT_PARAMETER		= 2,
			STATIC_GAME_DATA_INVALID	= 701,
			USER_GAME_DATA_MISMATCH		= 5200,
			RESOURCE_ITEM_INVALID_ID	= 5553,
			BEFORE_AFTER_EQUALS_DATA	= 6500,		//변경 전과 후가 같았다고 클라이언트 혼동 메세지를 보냅니다.
			CASH_NOT_ENOUGH				= 5100,
		}

		/// <summary>
		/// Backing field for ResultNumber. The tag sits on the property, so protobuf-net reads and
		/// writes through the accessors and not directly through this field.
		/// </summary>
		private int resultNumber;

		[ProtoMember(1)]
		public int ResultNumber
		{
			get { return this.resultNumber; }
			set { this.resultNumber = value; }
		}

		private long transactionSerial;
		[ProtoMember(2)]
		public long TransactionSerial
		{
			get { return this.transactionSerial; }
			set { this.transactionSerial = value; }
		}

		/// <summary>
		/// Sent as tag 3 using the CharacterGender enum's numeric value, so renumbering that enum's
		/// members changes what the receiver decodes.
		/// </summary>
		private CharacterGender changedGender;
		[ProtoMember(3)]
		public CharacterGender ChangedGender
		{
			get { return this.changedGender; }
			set { this.changedGender = value; }
		}

		/// <summary>
		/// A public field, not a property. protobuf-net still serializes it as tag 4, and it stays
		/// 0 when it is never set.
		/// </summary>
		[ProtoMember(4)]
		public int CurrentCash;
		#endregion IPacketData멤버
	}

	[ProtoContract]
	public struct ChangePersonalityResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 108; }
		}

		public enum Result
		{
			SUCCESS						= 0,
			UNKOWN_FAILED				= 1,
			INVALID_INPUT_PARAMETER		= 2,
			STATIC_GAME_DATA_INVALID	= 701,
			USER_GAME_DATA_MISMATCH		= 5200,
			RESOURCE_ITEM_INVALID_ID	= 5553,
			BEFORE_AFTER_EQUALS_DATA	= 6500,		//변경 전과 후가 같았다고 클라이언트 혼동 메세지를 보냅니다.
			CASH_NOT_ENOUGH				= 5100,
		}

		private int resultNumber;

		[ProtoMember(1)]
		public int ResultNumber
		{
			get { return this.resultNumber; }
			set { this.resultNumber = value; }
		}

		private long transactionSerial;
		[ProtoMember(2)]
		public long TransactionSerial
		{
			get { return this.transactionSerial; }
			set { this.transactionSerial = value; }
		}

		/// <summary>
		/// Sent as a bare int, not as an enum like ChangedGender in the gender reply.
		/// </summary>
		private int changedPersonality;
		[ProtoMember(3)]
		public int ChangedPersonality
		{
			get { return this.changedPersonality; }
			set { this.changedPersonality = value; }
		}

		[ProtoMember(4)]
		public int CurrentCash;
		#endregion IPacketData멤버
	}

	/// <summary>
	/// Unlike the gender, personality and avatar replies, this reply has no CurrentCash field and
	/// its table has no CASH_NOT_ENOUGH code.
	/// </summary>
	[ProtoContract]
	public struct ChangeSelfIntroductionResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 109; }
		}

		public enum Result
		{
			SUCCESS						= 0,
			UNKOWN_FAILED				= 1,
			INVALID_INPUT_PARAMETER		= 2,
			STATIC_GAME_DATA_INVALID	= 701,
			USER_GAME_DATA_MISMATCH		= 5200,
			RESOURCE_ITEM_INVALID_ID	= 5553,
			ATFER_CHANGED_LENGTH_LIMIT_100 = 6501,		//자기소개 변경시에 입력된 글자가 100 length 초과시 실패 메세지.
			BEFORE_AFTER_EQUALS_DATA	= 6500,		//변경 전과 후가 같았다고 클라이언트 혼동 메세지를 보냅니다.
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// Auto-property over a string, so it is null in a default instance. There is no lazy
		/// fallback here, unlike the list getters in the friend replies.
		/// </summary>
		[ProtoMember(3)]
		public string ChangedSelfIntroduce { get; set; }
		#endregion IPacketData멤버
	}
	/// <summary>
	/// Reply to an appearance change. Tags 3 to 8 each hold the new type id for one slot.
	/// CASH_NOT_ENOUGH is a possible result, but unlike the gender and personality replies this
	/// struct has no CurrentCash field.
	/// </summary>
	[ProtoContract]
	public struct ChangeAvataResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 110; }
		}

		public enum Result
		{
			SUCCESS						= 0,
			UNKOWN_FAILED				= 1,
			INVALID_INPUT_PARAMETER		= 2,
			STATIC_GAME_DATA_INVALID	= 701,
			USER_GAME_DATA_MISMATCH		= 5200,
			RESOURCE_ITEM_INVALID_ID	= 5553,
			BEFORE_AFTER_EQUALS_DATA	= 6500,		//변경 전과 후가 같았다고 클라이언트 혼동 메세지를 보냅니다.
			CASH_NOT_ENOUGH				= 5100,
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public int ChangedHairType { get; set; }

		[ProtoMember(4)]
		public int ChangedFaceType { get; set; }

		[ProtoMember(5)]
		public int ChangedDressType { get; set; }

		[ProtoMember(6)]
		public int ChangedHatType { get; set; }

		[ProtoMember(7)]
		public int ChangedGlassesType { get; set; }

		[ProtoMember(8)]
		public int ChangedWeaponType { get; set; }
		#endregion IPacketData멤버
	}

	/// <summary>
	/// Reply to coupon redemption. Only the result code and serial are carried, and no item or
	/// reward data is sent in this message.
	/// </summary>
	[ProtoContract]
	public struct CouponGetItemResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 111; }
		}

		public enum Result
		{
			SUCCESS										= 0,
			UNKOWN_FAILED								= 1,
			INVALID_INPUT_PARAMETER						= 2,
			STATIC_GAME_DATA_INVALID					= 701,
			USER_GAME_DATA_MISMATCH						= 5200,
			COUPON_SELECT_INFO_FAILED					= 6550,		//쿠폰 조회 실패
			COUPON_INVALID								= 6551,		//유효하지 않은 쿠폰
			COUPON_NOT_EXIST							= 6552,		//쿠폰이 존재하지 않음( 사용된 쿠폰 등등.)
			COUPON_ALREADY_NUMBER						= 6553,		//사용하는 유저의 번호가 다름.
			COUPON_USE_UPDATE_FAILED					= 6554,		//쿠폰 사용으로 갱신 실패
			COUPON_SYSTEM_GIFT_INSERT_FAILED			= 6555,		//시스템 선물함 추가 실패
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }
		#endregion IPacketData멤버
	}


}
