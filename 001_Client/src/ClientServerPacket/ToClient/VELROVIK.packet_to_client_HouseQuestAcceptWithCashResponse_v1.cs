namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Cash variant of HouseQuestAcceptResponse. It uses the same tags 1 to 6 with the same names,
	/// and adds UsedCurrency at tag 7 and ChangedCurrency at tag 8.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct HouseQuestAcceptWithCashResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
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

		[global::ProtoBuf.ProtoMemberAttribute(6)]
		public int QuestConditionTag;

		[global::ProtoBuf.ProtoMemberAttribute(7)]
		public VELROVIK.ShareDataFormat.UserCost UsedCurrency;

		[global::ProtoBuf.ProtoMemberAttribute(8)]
		public VELROVIK.ShareDataFormat.UserCost ChangedCurrency;

		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem> m_HouseQuestCondition;
		/// <summary>
		/// Tag 5 even though declared last. An absent list reads as empty, not null.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(5)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem> HouseQuestCondition
		{
			get { if (this.m_HouseQuestCondition == null) { this.m_HouseQuestCondition = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserItem>(); } return this.m_HouseQuestCondition; }
			set { this.m_HouseQuestCondition = value; }
		}

		public int packet_id { get { return 74; } }

		/// <summary>
		/// Compared with the plain accept codes, this adds COIN_NOT_ENOUGH, CASH_NOT_ENOUGH and
		/// INVALID_SYNC_CALCULATE_TIME_PER_CASH. It has no HOUSE_QUEST_WAITING_COOLDOWN.
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// [생활 퀘스트 수주 성공]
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
			/// [생활 퀘스트 수주 실패 : 생활 존재하지 않음]
			/// </summary>
			HOUSE_NOT_EXIST = 5803,
			/// <summary>
			/// [생활 퀘스트 수주 실패 : 건설이 아직 끝나지 않음]
			/// </summary>
			BUILD_NOT_COMPLETE = 5350,
			/// <summary>
			/// [생활 퀘스트 수주 실패 : 재화 코인 소모량 보유량보다 많음]
			/// </summary>
			COIN_NOT_ENOUGH = 5050,
			/// <summary>
			/// [생활 퀘스트 수주 실패 : 재화 캐쉬 소모량 보유량보다 많음]
			/// </summary>
			CASH_NOT_ENOUGH = 5100,
			/// <summary>
			/// [생활 퀘스트 수주 실패 : 생활 퀘스트가 이미 실행 중임]
			/// </summary>
			HOUSE_QUEST_ALREADY_RUNNING = 5950,
			/// <summary>
			/// [캐쉬 가치 동기화 실패 : 프로토콜에 정의된 캐쉬당 시간 잘못됨]
			/// </summary>
			INVALID_SYNC_CALCULATE_TIME_PER_CASH = 4002,
			/// <summary>
			/// [생활 퀘스트 수주 실패 : 생활 조건 생성 실패]
			/// </summary>
			HOUSE_QUEST_CONDITION_MAKE_FAILED = 5953,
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
