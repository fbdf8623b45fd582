namespace VELROVIK.ClientServerPacket.ToClient
{
    using System.Collections.Generic;
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct MerchantWandererQuestCompleteResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,
            USER_GAME_DATA_MISMATCH = 5200,
            RESOURCE_INVENTORY_MAX_CAPACITY = 5550,
            RESOURCE_ITEM_INVALID_ID = 5553,
            SLOT_NOT_ENOUGH = 5300,
            REWARD_ITEM_INVALID_INFO = 5400
        }

        /// <summary>
        /// Copying the struct after a list is allocated leaves both copies sharing that list.
        /// </summary>
        private List<RewardNormalTypeResultUnit> rewardUnitList;

        private List<UserItem> acquireTradeItemList;

        private List<UserItem> changedTradeItemList;

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        public int packet_id => 91;

        [ProtoMember(3)] public int QuestId;

        /// <summary>
        /// Backed by acquireTradeItemList; the names differ, but only tag 4 reaches the wire.
        /// </summary>
        [ProtoMember(4)]
        public List<UserItem> UseTradeItemList 
        {
            // The first read allocates and stores an empty list in this instance, so absent tags
            // decode to empty lists, not null.
            get => this.acquireTradeItemList ?? (this.acquireTradeItemList = new List<UserItem>());
            set => this.acquireTradeItemList = value;
        }

        [ProtoMember(5)]
        public List<UserItem> ChangedUseTradeItemList
        {
            get => this.changedTradeItemList ?? (this.changedTradeItemList = new List<UserItem>());
            set => this.changedTradeItemList = value;
        }

        [ProtoMember(6)]
        public List<RewardNormalTypeResultUnit> RewardUnitList
        {
            get => this.rewardUnitList ?? (this.rewardUnitList = new List<RewardNormalTypeResultUnit>());
            set => this.rewardUnitList = value;
        }
    }
}
