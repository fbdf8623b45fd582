namespace VELROVIK.ClientServerPacket.ToClient
{
    using System;
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct MerchantWandererHouseUpgradeStartResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,
            CONDITION_INVALID = 5001,
            MERCHANT_WANDERE_ALREADY_UPGRADING = 6200,
            MERCHANT_WANDERE_ALREADY_MAX_LEVEL = 6201,
            CASH_NOT_ENOUGH = 5100,
            COIN_NOT_ENOUGH = 5050,
            USER_GAME_DATA_MISMATCH = 5200
        }

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id => 92;

        /// <summary>
        /// Target level; the completion replies report the reached level as
        /// MerchantWandererHouseLevel.
        /// </summary>
        [ProtoMember(3)] public int UpgradeMerchantWandererHouseTargetLevel;

        /// <summary>
        /// Remaining duration as a TimeSpan, not an absolute time.
        /// </summary>
        [ProtoMember(4)] public TimeSpan UpgradeMerchantWandererHouseLeftTime;

        /// <summary>
        /// Tags 5 and 6 mirror tags 4 and 5 of the cash completion reply.
        /// </summary>
        [ProtoMember(5)] public UserCost UsedCurrency;

        [ProtoMember(6)] public UserCost ChangedCurrency;
    }
}
