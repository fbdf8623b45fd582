namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Response to starting a treasure.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct TreasureStartResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
	{
		/// <summary>
		/// Same none value for EventTreasureKey as in TreasureCompleteResponse. An absent tag 3
		/// reads as it.
		/// </summary>
		public const System.Int32 EVENT_TREASURE_KEY_NONE = 0;

		private int __result_number;
		[global::ProtoBuf.ProtoMemberAttribute(1)]
		public int ResultNumber
		{
			get { return this.__result_number; }
			set { this.__result_number = value; }
		}

		private long __transaction_serial;
		[global::ProtoBuf.ProtoMemberAttribute(2)]
		public long TransactionSerial
		{
			get { return this.__transaction_serial; }
			set { this.__transaction_serial = value; }
		}

		/// <summary>
		/// EventTreasureKey is tag 3 and TreasureId tag 4 here, swapped relative to
		/// TreasureCompleteResponse. Copy values between the two by name, not by tag.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(3)]
		public int EventTreasureKey;

		[global::ProtoBuf.ProtoMemberAttribute(4)]
		public int TreasureId;

		private global::VELROVIK.ShareDataFormat.UserRunningTreasure m_UserRunningTreasure;
		[global::ProtoBuf.ProtoMemberAttribute(5)]
		public global::VELROVIK.ShareDataFormat.UserRunningTreasure UserRunningTreasure
		{
			// Created on first read, so UserRunningTreasure is never null, even when tag 5 was
			// absent.
			get { if (this.m_UserRunningTreasure == null) { this.m_UserRunningTreasure = new global::VELROVIK.ShareDataFormat.UserRunningTreasure(); } return this.m_UserRunningTreasure; }
			set { this.m_UserRunningTreasure = value;}
		}

		/// <summary>
		/// UsedCurrency and ChangedResultCurrency are plain fields without the lazy default the
		/// UserItem properties below have.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(6)]
		public VELROVIK.ShareDataFormat.UserCost UsedCurrency;

		[global::ProtoBuf.ProtoMemberAttribute(7)]
		public VELROVIK.ShareDataFormat.UserCost ChangedResultCurrency;

		private global::VELROVIK.ShareDataFormat.UserItem usedResourceItem;
		[global::ProtoBuf.ProtoMemberAttribute(8)]
		public VELROVIK.ShareDataFormat.UserItem UsedResourceItem
		{
			// Both item properties return a new UserItem when unset. A response without tag 8 or 9
			// yields an empty item, not null.
			get { return this.usedResourceItem ?? (this.usedResourceItem = new VELROVIK.ShareDataFormat.UserItem()); }
			set { this.usedResourceItem = value; }
		}

		private global::VELROVIK.ShareDataFormat.UserItem changedResourceItem;
		[global::ProtoBuf.ProtoMemberAttribute(9)]
		public VELROVIK.ShareDataFormat.UserItem ChangedResourceItem
		{
			get { return this.changedResourceItem ?? (this.changedResourceItem = new VELROVIK.ShareDataFormat.UserItem()); }
			set { this.changedResourceItem = value; }
		}

		public int packet_id { get { return 82; } }

		/// <summary>
		/// TREASURE_NOT_RUNNING is 6052 here and in TreasureSuccessWithCashResponse.
		/// RESOURCE_ITEM_NOT_ENOUGH (5554) appears only in this enum.
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// [보물 시작 성공]
			/// </summary>
			SUCCESS = 0,
			/// <summary>
			/// [알 수 없는 실패]
			/// </summary>
			UNKOWN_FAILED = 1,
			/// <summary>
			/// [입력 파라미터 잘못됨]
			/// </summary>
			INVALID_INPUT_PARAMETER = 2,
			/// <summary>
			/// [정적 데이터 값 잘못됨]
			/// </summary>
			STATIC_GAME_DATA_INVALID = 701,
			/// <summary>
			/// [유저 데이터 값 잘못됨]
			/// </summary>
			USER_GAME_DATA_MISMATCH = 5200,
			/// <summary>
			/// [알 수 없는 실패 : DB]
			/// </summary>
			UNKOWN_FAILED_DB = 3,
			/// <summary>
			/// [보물 시작 실패 : 보물 조건이 충족하지 않음]
			/// </summary>
			CONDITION_INVALID = 5001,
			/// <summary>
			/// [보물 시작 실패 : 보물 이미 진행 중임]
			/// </summary>
			TREASURE_ALREAY_RUNNING = 6051,
			/// <summary>
			/// [에러 원인 이 StaticData Value 에 따라 다름, 퀘스트 수주 실패 추가 요구사항 :보물 슬롯 모든 슬롯 이미 사용 중임]
			/// </summary>
			TREASURE_FULL_RUNNING_LIST = 6053,
			/// <summary>
			/// [보물 수주 실패 : 활성화되지 않은 보물임]
			/// </summary>
			TREASURE_NOT_ENABLE = 6050,
			/// <summary>
			/// [보물 수주 실패 : 종료된 특별 보물임]
			/// </summary>
			TREASURE_NOT_ENABLE_EVENT = 6057,
			/// <summary>
			/// [에러 원인 이 StaticData Value 에 따라 다름, 퀘스트 수주 실패 추가 요구사항 :반복 횟수 초과]
			/// </summary>
			TREASURE_ALREADY_MAX_EVENT_REPEAT_COUNT = 6056,
			/// <summary>
			/// [에러 원인 이 StaticData Value 에 따라 다름, 퀘스트 완료 실패 : 실행 중인 보물이 없음]
			/// </summary>
			TREASURE_NOT_RUNNING = 6052,
			/// <summary>
			/// [만드레이크 소환 실패 : 존재하지 않음]
			/// </summary>
			MANDRAKE_NOT_EXIST = 6100,
			/// <summary>
			/// [만드레이크 소환 실패 : 이미 소환 처리 됨]
			/// </summary>
			MANDRAKE_ALREADY_TREASURE = 6101,
			/// <summary>
			/// [에코 실패 : 유효 ID 없음]
			/// </summary>
			ECO_INVALID_ID = 6150,
			/// <summary>
			/// [만드레이크 소환 실패 : 에코 포인트가 충분하지 않음]
			/// </summary>
			MANDRAKE_NOT_ENOUGH_ECO_POINT = 6102,
			/// <summary>
			/// [보물 수주 실패 : 보물홀 시스템 비활성화 상태]
			/// </summary>
			TREASURE_HALL_NOT_ENABLE_SYSTEM = 6062,
			/// <summary>
			/// [자원아이템 사용 실패 : 알려지지 않은 자원아이템 아이디]
			/// </summary>
			RESOURCE_ITEM_INVALID_ID = 5553,
			/// <summary>
			/// [자원아이템 사용 실패 : 자원 아이템 보유 수량 부족]
			/// </summary>
			RESOURCE_ITEM_NOT_ENOUGH = 5554,
		}
	}
}
