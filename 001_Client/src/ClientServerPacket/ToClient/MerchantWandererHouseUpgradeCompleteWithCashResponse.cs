namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    /// <summary>
    /// Same as MerchantWandererHouseUpgradeCompleteResponse, plus two UserCost values, UsedCurrency
    /// and ChangedCurrency, in tags 4 and 5.
    /// </summary>
    [ProtoContract]
    public struct MerchantWandererHouseUpgradeCompleteWithCashResponse : IToClientWithUser, IToClientPacketData,
        IPacketData
    {
        /// <summary>
        /// Codes 4001 to 4003 belong to the INVALID_SYNC family also used by other replies.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,
            INVALID_SYNC_STATIC_GAME_DATA = 4001,
            INVALID_SYNC_CALCULATE_TIME_PER_CASH = 4002,
            INVALID_SYNC_TIME = 4003,
            MERCHANT_WANDERE_NOT_UPGRADING = 6202,
            CASH_NOT_ENOUGH = 5100,
            USER_GAME_DATA_MISMATCH = 5200,
        }

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id => 94;

        [ProtoMember(3)] public int MerchantWandererHouseLevel;

        [ProtoMember(4)] public UserCost UsedCurrency;

        [ProtoMember(5)] public UserCost ChangedCurrency;
    }
}
