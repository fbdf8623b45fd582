namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Response to a cash shop purchase. The ProtoMember tag numbers set the wire layout, not the
	/// order of declaration. A tag must keep its number and must not be given to another field.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct CashShopBuyProductResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
	{
		private int __result_number;
		/// <summary>
		/// Holds a Result value as a plain int. Protobuf leaves an absent field at 0, which reads
		/// as SUCCESS, so any failure code has to be set explicitly.
		/// </summary>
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
		public CashShopProductTableTypes CashShopProductTableType;

		[global::ProtoBuf.ProtoMemberAttribute(4)]
		public int CashShopProductId;

		[global::ProtoBuf.ProtoMemberAttribute(5)]
		public int EventCashShopProductKey;

		/// <summary>
		/// Backing field for RewardUnitList. That property is tag 8 even though this field is
		/// declared ahead of tags 6 and 7.
		/// </summary>
		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> rewardUnitList;

		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserCost> m_ChangeCurrencyList;
		[global::ProtoBuf.ProtoMemberAttribute(6)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserCost> ChangeCurrencyList
		{
			// Never returns null: an absent field reads as an empty list. Because this is a
			// struct, the new list is stored only in the copy the getter runs on.
			get { if (this.m_ChangeCurrencyList == null) { this.m_ChangeCurrencyList = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserCost>(); } return this.m_ChangeCurrencyList; }
			set { this.m_ChangeCurrencyList = value; }
		}

		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserCost> m_ChangedResultCurrencyList;
		[global::ProtoBuf.ProtoMemberAttribute(7)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserCost> ChangedResultCurrencyList
		{
			get { if (this.m_ChangedResultCurrencyList == null) { this.m_ChangedResultCurrencyList = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserCost>(); } return this.m_ChangedResultCurrencyList; }
			set { this.m_ChangedResultCurrencyList = value; }
		}

		[global::ProtoBuf.ProtoMemberAttribute(8)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit> RewardUnitList
		{
			get { return this.rewardUnitList ?? (this.rewardUnitList = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit>()); }
			set { this.rewardUnitList = value; }
		}

		/// <summary>
		/// Constant packet type id, 79 for every instance.
		/// </summary>
		public int packet_id { get { return 79; } }

		/// <summary>
		/// Codes are neither contiguous nor in numeric order (4005 comes before 4004), so match
		/// ResultNumber by value. A number outside this list can still arrive in ResultNumber.
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// [구매 성공]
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
			/// [구매 실패 : 지불 가치 동기화 실패 : 프로토콜에 정의된 재화 소모량과 계산된 재화 소모량 다름]
			/// </summary>
			INVALID_SNYC_CALCULATE_COST = 4005,
			/// <summary>
			/// [구매 실패 : 보상 가치 동기화 실패 : 프로토콜에 정의된 재화 획득량과 계산된 재화 획득량 다름]
			/// </summary>
			INVALID_SYNC_CALCULATE_REWARD = 4004,
			/// <summary>
			/// [잘못된 상점 상품 목록]
			/// </summary>
			CASH_SHOP_NOT_ENABLE_PRODUCT = 6001,
			/// <summary>
			/// [상점 상품 구매 : 이미 구매한 상품]
			/// </summary>
			CASH_SHOP_ALREAY_BUY_PRODUCT = 6002,
			/// <summary>
			/// [상점 이벤트 상품 구매 : 알려지지 않은 이벤트 상품]
			/// </summary>
			CASH_SHOP_NOT_ENABLE_EVENT_PRODUCT = 6003,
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
			/// [생활 구매 실패 : 생활 존재하지 않음]
			/// </summary>
			HOUSE_NOT_EXIST = 5803,
			/// <summary>
			/// [보상 아이템 실패 : 잘못된 보상 아이템 정보]
			/// </summary>
			REWARD_ITEM_INVALID_INFO = 5400,
		}
	}
}
