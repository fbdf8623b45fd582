namespace VELROVIK.ClientServerPacket.ToClient
{
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct MerchantWandererHouseUpgradeCompleteResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// 6202 here matches the other merchant wanderer replies.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,
            INVALID_SYNC_TIME = 4003,
            MERCHANT_WANDERE_NOT_UPGRADING = 6202
        }

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id => 93;

        /// <summary>
        /// Tag 3 is a public field placed after packet_id; declaration order does not affect the
        /// wire.
        /// </summary>
        [ProtoMember(3)] public int MerchantWandererHouseLevel;
    }
}
