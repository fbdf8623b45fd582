namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Response to completing a house quest. It carries currency, consumed and changed condition
	/// items, and experience gains for the character and the house.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct HouseQuestCompleteResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
	{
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

		[global::ProtoBuf.ProtoMemberAttribute(3)]
		public int HouseMapStorageSlotKey;

		[global::ProtoBuf.ProtoMemberAttribute(4)]
		public int HouseId;

		[global::ProtoBuf.ProtoMemberAttribute(5)]
		public global::System.TimeSpan NextQuestAcquireLeftTime;

		[global::ProtoBuf.ProtoMemberAttribute(6)]
		public VELROVIK.ShareDataFormat.UserCost AcquiredCurrency;

		[global::ProtoBuf.ProtoMemberAttribute(7)]
		public VELROVIK.ShareDataFormat.UserCost ChangedCurrency;

		/// <summary>
		/// Tags 12 and 13 are declared ahead of tags 8 to 11. The numbers, not the order, define
		/// the message. A new field needs an unused tag, and 14 and above are free here.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(12)]
		public int CurrentCoin;

		[global::ProtoBuf.ProtoMemberAttribute(13)]
		public int CurrentCash;

		/// <summary>
		/// Only the property carries the tag. Renaming this field or the property leaves the wire
		/// format unchanged.
		/// </summary>
		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem> m_UseConditionResourceItems;
		[global::ProtoBuf.ProtoMemberAttribute(8)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem> UsedConditionResourceItems
		{
			get { if (this.m_UseConditionResourceItems == null) { this.m_UseConditionResourceItems = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem>(); } return this.m_UseConditionResourceItems; }
			set { this.m_UseConditionResourceItems = value; }
		}

		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem> m_ChangedConditionResourceItems;
		[global::ProtoBuf.ProtoMemberAttribute(9)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem> ChangedConditionResourceItems
		{
			get { if (this.m_ChangedConditionResourceItems == null) { this.m_ChangedConditionResourceItems = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem>(); } return this.m_ChangedConditionResourceItems; }
			set { this.m_ChangedConditionResourceItems = value; }
		}

		private global::VELROVIK.ShareDataFormat.UserCharacterIncreaseExp m_UserCarcaterIncreaseExp;
		[global::ProtoBuf.ProtoMemberAttribute(10)]
		public global::VELROVIK.ShareDataFormat.UserCharacterIncreaseExp UserCharcaterIncreaseExp
		{
			// Creates an empty UserCharacterIncreaseExp on first read. Callers never see null,
			// even when tag 10 was absent.
			get { if (this.m_UserCarcaterIncreaseExp == null) { this.m_UserCarcaterIncreaseExp = new global::VELROVIK.ShareDataFormat.UserCharacterIncreaseExp(); } return this.m_UserCarcaterIncreaseExp; }
			set { this.m_UserCarcaterIncreaseExp = value;}
		}

		private global::VELROVIK.ShareDataFormat.UserHouseIncreaseExp m_UserHouseIncreaseExp;
		[global::ProtoBuf.ProtoMemberAttribute(11)]
		public global::VELROVIK.ShareDataFormat.UserHouseIncreaseExp UserHouseIncreaseExp
		{
			// Same lazy default as above for tag 11.
			get { if (this.m_UserHouseIncreaseExp == null) { this.m_UserHouseIncreaseExp = new global::VELROVIK.ShareDataFormat.UserHouseIncreaseExp(); } return this.m_UserHouseIncreaseExp; }
			set { this.m_UserHouseIncreaseExp = value;}
		}

		public int packet_id { get { return 76; } }

		/// <summary>
		/// The reward and inventory codes use the same numbers as in CashShopBuyProductResponse and
		/// TreasureCompleteResponse. Examples are 5050, 5100, 5550, 5750 and 5400.
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// [생활 퀘스트 완료 성공]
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
			/// [생활 퀘스트 완료 실패 : 생활 존재하지 않음]
			/// </summary>
			HOUSE_NOT_EXIST = 5803,
			/// <summary>
			/// [생활 퀘스트 완료 실패 : 건설이 아직 끝나지 않음]
			/// </summary>
			BUILD_NOT_COMPLETE = 5350,
			/// <summary>
			/// [생활 퀘스트 완료 실패 : 생활 퀘스트에 문제가 있음. HOUSE_ERROR_1 StaticData Value]
			/// </summary>
			HOUSE_QUEST_NOT_RUNNING = 5951,
			/// <summary>
			/// [보유 재화 부족]
			/// </summary>
			CASH_NOT_ENOUGH = 5100,
			/// <summary>
			/// [재화 캐쉬 획득량이 보유량 초과함. 초과됨]
			/// </summary>
			CASH_LIMIT_OVER = 5101,
			/// <summary>
			/// [보유 재화 부족]
			/// </summary>
			COIN_NOT_ENOUGH = 5050,
			/// <summary>
			/// [재화 코인 획득량이 보유량 초과함. 초과됨]
			/// </summary>
			COIN_LIMIT_OVER = 5051,
			/// <summary>
			/// [자원아이템 인벤토리 수용 한계 초과됨]
			/// </summary>
			RESOURCE_INVENTORY_MAX_CAPACITY = 5550,
			/// <summary>
			/// [자원아이템 인벤토리 획득 실패 : 알려지지 않은 자원아이템 아이디]
			/// </summary>
			RESOURCE_ITEM_INVALID_ID = 5553,
			/// <summary>
			/// [공방 포장실패 : 알려지지 않은 공방 아이디]
			/// </summary>
			FACTORY_INVALID_ID = 5750,
			/// <summary>
			/// [공방 포장 실패 : 이미 공방이 존재함]
			/// </summary>
			FACTORY_ALREADY_EXIST = 5751,
			/// <summary>
			/// [건물 공용 슬롯 부족]
			/// </summary>
			SLOT_NOT_ENOUGH = 5300,
			/// <summary>
			/// [생활 ID가 잘못됨]
			/// </summary>
			HOUSE_INVALID_ID = 5800,
			/// <summary>
			/// [보상 가치 동기화 실패 : 프로토콜에 정의된 아이템 획득량과 계산된 아이템 획득량 다름]
			/// </summary>
			INVALID_SYNC_CALCULATE_REWARD = 4004,
			/// <summary>
			/// [보상 아이템 실패 : 잘못된 보상 아이템 정보]
			/// </summary>
			REWARD_ITEM_INVALID_INFO = 5400,
			/// <summary>
			/// [만드레이크 교체 실패 : 이미 교체 처리 됨]
			/// </summary>
			MANDRAKE_ALREADY_TREASURE = 6101,
			/// <summary>
			/// [에코 실패 : 유효 ID 없음]
			/// </summary>
			ECO_INVALID_ID = 6150,
			/// <summary>
			/// [만드레이크 교체 실패 : 에코 포인트가 충분하지 않음]
			/// </summary>
			MANDRAKE_NOT_ENOUGH_ECO_POINT = 6102,
		}
	}
}
