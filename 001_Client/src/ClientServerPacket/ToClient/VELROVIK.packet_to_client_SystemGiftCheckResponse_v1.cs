/*
 * Carries a gift check reply to the client as a protobuf message: the result code and transaction
 * serial, the number of gifts, and the last gift key.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct SystemGiftCheckResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
	{
		/// <summary>
		/// Tags 1 and 2 match the other responses, so the shared header fields decode the same way.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1)]
		public int ResultNumber { get; set; }

		[global::ProtoBuf.ProtoMemberAttribute(2)]
		public long TransactionSerial { get; set; }

		[global::ProtoBuf.ProtoMemberAttribute(3)]
		public int GiftCount { get; set; }

		[global::ProtoBuf.ProtoMemberAttribute(4)]
		public long LastGiftKey { get; set; }

		public int packet_id { get { return 112; } }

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
