namespace VELROVIK.ClientServerPacket.ToClient
{
    using OwlLibForUnity.Network;
    using ProtoBuf;

    /// <summary>
    /// Carries only the result code; a success has no payload beyond tags 1 and 2.
    /// </summary>
    [ProtoContract]
    public struct MerchantWandererWalkOutResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            MERCHANT_WANDERE_NOT_UPGRADING = 6202,
            MERCHANT_WANDERE_NOT_WALKOUT_TIME = 6206
        }

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id => 90;
    }
}
