namespace VELROVIK.ClientServerPacket.ToClient
{
    using System;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct MerchantWandererComingCheckResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            MERCHANT_WANDERE_NOT_UPGRADING = 6202
        }

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        /// <summary>
        /// 행상인이 오는 시간
        /// DateTime.UtcNow + MerchantWandererComeTime이 방문시간
        /// </summary>
        [ProtoMember(3)]
        public TimeSpan MerchantWandererComeTime { get; set; }

        /// <summary>
        /// True only for exactly zero; a negative span reads as not yet come.
        /// </summary>
        public bool IsMerchantWandererCome => MerchantWandererComeTime == TimeSpan.Zero;

        /// <summary>
        /// Decoding goes by tag 4, not by the property name, so renaming it does not change the
        /// wire format.
        /// </summary>
        [ProtoMember(4)]
        public MerchantWandererOpenTypes MerchantWandereOpenType { get; set; }

        public int packet_id => 135;
    }
}
