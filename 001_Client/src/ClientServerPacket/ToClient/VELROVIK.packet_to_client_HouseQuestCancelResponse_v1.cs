namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Response to cancelling a house quest. Unlike accept and complete, it carries no item or
	/// currency fields.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct HouseQuestCancelResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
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

		/// <summary>
		/// TimeSpan at tag 5. Tags are scoped to each message, so this is unrelated to
		/// HouseQuestCondition's tag 5 in the accept responses.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(5)]
		public global::System.TimeSpan NextQuestAcquireLeftTime;

		public int packet_id { get { return 75; } }

		/// <summary>
		/// HOUSE_QUEST_NOT_RUNNING (5951) stands where the accept responses have
		/// HOUSE_QUEST_ALREADY_RUNNING (5950).
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// [생활 퀘스트 취소 성공]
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
			/// [생활 퀘스트 취소 실패 : 생활 존재하지 않음]
			/// </summary>
			HOUSE_NOT_EXIST = 5803,
			/// <summary>
			/// [생활 퀘스트 취소 실패 : 건설이 아직 끝나지 않음]
			/// </summary>
			BUILD_NOT_COMPLETE = 5350,
			/// <summary>
			/// [생활 퀘스트 취소 실패 : 생활 퀘스트에 문제가 있음. HOUSE_ERROR_1 StaticData Value]
			/// </summary>
			HOUSE_QUEST_NOT_RUNNING = 5951,
			/// <summary>
			/// [에코 실패 : 유효 ID 없음]
			/// </summary>
			ECO_INVALID_ID = 6150,
			/// <summary>
			/// [만드레이크 소환 실패 : 에코 포인트가 충분하지 않음]
			/// </summary>
			MANDRAKE_NOT_ENOUGH_ECO_POINT = 6102,
			/// <summary>
			/// [만드레이크 소환 실패 : 이미 소환 처리 됨]
			/// </summary>
			MANDRAKE_ALREADY_TREASURE = 6101,
		}
	}
}
