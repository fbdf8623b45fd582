namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// Holds a single RewardNormalTypeResultUnit at tag 3, where other responses use reward lists.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute()]
	public struct SystemGiftGetItemResponse : global::VELROVIK.ClientServerPacket.ToClient.IToClientWithUser, global::VELROVIK.ClientServerPacket.ToClient.IToClientPacketData, global::OwlLibForUnity.Network.IPacketData
	{
		[global::ProtoBuf.ProtoMemberAttribute(1)]
		public int ResultNumber { get; set; }

		[global::ProtoBuf.ProtoMemberAttribute(2)]
		public long TransactionSerial { get; set; }

		[global::ProtoBuf.ProtoMemberAttribute(3)]
		public VELROVIK.ShareDataFormat.RewardNormalTypeResultUnit RewardNormalTypeResultUnit { get; set; }

		public int packet_id { get { return 88; } }

		/// <summary>
		/// UPDATE_FAILED (1012) is listed before INVALID_INPUT_PARAMETER (2); only the numbers
		/// matter.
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
			/// <summary>
			/// [선물 정보 갱신 실패]
			/// </summary>
			UPDATE_FAILED = 1012,
			/// <summary>
			/// [입력 파라미터 잘못됨]
			/// </summary>
			INVALID_INPUT_PARAMETER = 2,
		}
	}
}
