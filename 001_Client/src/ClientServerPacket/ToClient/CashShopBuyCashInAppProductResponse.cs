namespace VELROVIK.ClientServerPacket.ToClient
{
    using System.Collections.Generic;
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    /// <summary>
    /// Reply to an in-app cash product purchase. The lists are created lazily, so readers never see
    /// null, even when the sender omitted them.
    /// </summary>
    [ProtoContract]
    public struct CashShopBuyCashInAppProductResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,
            USER_GAME_DATA_MISMATCH = 5200,
            INVALID_SNYC_CALCULATE_COST = 4005,
            INVALID_SYNC_CALCULATE_REWARD = 4004,
            CASH_SHOP_INVALID_PRODUCT_ID = 6000,
            CASH_SHOP_NOT_ENABLE_PRODUCT = 6001,
            CASH_SHOP_ALREAY_BUY_PRODUCT = 6002,
            CASH_SHOP_NOT_ENABLE_EVENT_PRODUCT = 6003,
            CASH_NOT_ENOUGH = 5100,
            CASH_LIMIT_OVER = 5101,
            COIN_NOT_ENOUGH = 5050,
            COIN_LIMIT_OVER = 5051,
            RESOURCE_INVENTORY_MAX_CAPACITY = 5550,
            RESOURCE_ITEM_INVALID_ID = 5553,
            FACTORY_INVALID_ID = 5750,
            FACTORY_ALREADY_EXIST = 5751,
            SLOT_NOT_ENOUGH = 5300,
            HOUSE_INVALID_ID = 5800,
            HOUSE_NOT_EXIST = 5803,
            REWARD_ITEM_INVALID_INFO = 5400,
            RECEIPT_DUPLICATE = 6450,
            RECEIPT_INVALID = 6451,
            RECEIPT_FAILED_VALIDATE = 6452
        }

        /// <summary>
        /// Backing fields for the lists below. A copy of this struct made after a list exists
        /// shares that List instance.
        /// </summary>
        private List<RewardNormalTypeResultUnit> rewardUnitList;

        private List<UserCost> changeCurrencyList;

        private List<UserCost> changedResultCurrencyList;

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        /// <summary>
        /// Plain fields also serialize under their ProtoMember tags; tags 3 to 5 identify which
        /// product was bought.
        /// </summary>
        [ProtoMember(3)] public CashShopProductTableTypes CashShopProductTableType;

        [ProtoMember(4)] public int CashShopProductId;

        [ProtoMember(5)] public int EventCashShopProductKey;

        [ProtoMember(6)]
        public List<UserCost> ChangeCurrencyList 
        {
            // Allocates on first read and stores the list in this instance. If read through a
            // struct copy, the new list lands only in the copy.
            get => this.changeCurrencyList ?? (this.changeCurrencyList = new List<UserCost>());
            set =>this.changeCurrencyList = value;
        }

        [ProtoMember(7)]
        public List<UserCost> ChangedResultCurrencyList 
        {
            get => this.changedResultCurrencyList ?? (this.changedResultCurrencyList = new List<UserCost>());
            set =>this.changedResultCurrencyList = value;
        }

        [ProtoMember(8)]
        public List<RewardNormalTypeResultUnit> RewardUnitList
        {
            get => this.rewardUnitList ?? (this.rewardUnitList = new List<RewardNormalTypeResultUnit>());
            set => this.rewardUnitList = value;
        }

        public int packet_id => 104;
    }
}
