/*
 * Carries the system gift list to the client as a protobuf message, with the shared result code
 * and transaction serial; packet_id 87 is fixed for this type and is not serialized.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct SystemGiftResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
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

		/// <summary>
		/// The getter allocates the list on first read, so a message without field 3 gives an empty
		/// list rather than null; on a struct copy the allocation stays in that copy.
		/// </summary>
		private System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.SystemGift> m_SystemGift;
		[global::ProtoBuf.ProtoMemberAttribute(3)]
		public System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.SystemGift> GiftList
		{
			get { if (this.m_SystemGift == null) { this.m_SystemGift = new System.Collections.Generic.List<global::VELROVIK.ShareDataFormat.SystemGift>(); } return this.m_SystemGift; }
			set { this.m_SystemGift = value; }
		}

		public int packet_id { get { return 87; } }

		/// <summary>
		/// Only two codes exist here: 0 for success and 1 for an unknown failure.
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// [선물 정보 획득 성공]
			/// </summary>
			SUCCESS = 0,
			/// <summary>
			/// [알 수 없는 실패]
			/// </summary>
			UNKOWN_FAILED = 1,
		}
	}
}
