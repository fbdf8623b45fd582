namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Response to completing a treasure with currency. It carries only the treasure id and the
	/// currency fields.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct TreasureSuccessWithCashResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
	{
		/// <summary>
		/// Declared as int; the other treasure responses write System.Int32, which is the same
		/// type, with the same value 0.
		/// </summary>
		public const int EVENT_TREASURE_KEY_NONE = 0;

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
		public int TreasureId;

		[global::ProtoBuf.ProtoMemberAttribute(4)]
		public VELROVIK.ShareDataFormat.UserCost UsedCurrency;

		[global::ProtoBuf.ProtoMemberAttribute(5)]
		public VELROVIK.ShareDataFormat.UserCost ChangedResultCurrency;

		public int packet_id { get { return 84; } }

		/// <summary>
		/// TREASURE_ALREADY_COMPLETE (6055) appears only in this enum. Both CASH_NOT_ENOUGH and
		/// COIN_NOT_ENOUGH can be returned.
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// [완료 성공]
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
			/// [보물 수주 실패 : 이미 완료됨]
			/// </summary>
			TREASURE_ALREADY_COMPLETE = 6055,
			/// <summary>
			/// [에러 원인 이 StaticData Value 에 따라 다름, 퀘스트 완료 실패 : 실행 중인 보물이 없음]
			/// </summary>
			TREASURE_NOT_RUNNING = 6052,
			/// <summary>
			/// [보유 재화 부족]
			/// </summary>
			CASH_NOT_ENOUGH = 5100,
			/// <summary>
			/// [보유 재화 부족]
			/// </summary>
			COIN_NOT_ENOUGH = 5050,
		}
	}
}
