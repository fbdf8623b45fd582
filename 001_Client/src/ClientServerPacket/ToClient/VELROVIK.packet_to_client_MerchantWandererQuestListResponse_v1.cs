/*
 * Defines the protobuf message sent to the client with a wandering-merchant quest list: the shared
 * result code and transaction serial, the quests, and the time left for the merchant. ResultNumber
 * carries one of the Result values, and packet_id gives 89 as the message's fixed identifier.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct MerchantWandererQuestListResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
	{
		/// <summary>
		/// Kept as a plain int rather than Result, so any code received still deserializes.
		/// </summary>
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
		/// The getter creates an empty list on first read, so callers get an empty list, not null,
		/// when field 3 was absent; on a struct copy the new list stays in that copy.
		/// </summary>
		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserMerchantWandererQuest> userMerchantWandererQuest;
		[global::ProtoBuf.ProtoMemberAttribute(3)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserMerchantWandererQuest> QuestList
		{
			get { return this.userMerchantWandererQuest ?? (this.userMerchantWandererQuest = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.UserMerchantWandererQuest>()); }
			set { this.userMerchantWandererQuest = value; }
		}

		/// <summary>
		/// Defaults to TimeSpan.Zero when the field is not sent.
		/// </summary>
		private global::System.TimeSpan m_MerchantWandererLeftTime;
		[global::ProtoBuf.ProtoMemberAttribute(4)]
		public global::System.TimeSpan MerchantWandererLeftTime
		{
			get { return this.m_MerchantWandererLeftTime; }
			set { this.m_MerchantWandererLeftTime = value;}
		}

		/// <summary>
		/// Not a ProtoMember, so this id is never serialized; it is fixed per type.
		/// </summary>
		public int packet_id { get { return 89; } }

		public enum Result
		{
			/// <summary>
			/// [퀘스트 목록 조회 처리 성공]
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
			/// [이미 진행 중인 상단 퀘스트가 존재]
			/// </summary>
			MERCHANT_WANDERE_QUEST_ALREADY_RUNNING = 6204,
			/// <summary>
			/// [영업 시간이 아닐 때]
			/// </summary>
			MERCHANT_WANDERE_NOT_WALK_TIME = 6210,
		}
	}
}
