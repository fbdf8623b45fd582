namespace VELROVIK.ClientServerPacket.ToClient
{
    using System;
    using System.Collections.Generic;
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    /// <summary>
    /// Like DailyRewardEventCheckResponse, but it carries granted rewards in tag 6 and lacks the
    /// last-reward fields.
    /// </summary>
    [ProtoContract]
    public struct DailyRewardEventGetItemResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,
            USER_GAME_DATA_MISMATCH = 5200,
            RESOURCE_ITEM_INVALID_ID = 5553,
            SLOT_NOT_ENOUGH = 5300,
            REWARD_ITEM_INVALID_INFO = 5400,
            DAILY_REWARD_EVENT_COUNT_MISMATCH = 6250,
            DAILY_REWARD_EVENT_ALREADY_RECEIVE = 6251
        }

        private List<RewardNormalTypeResultUnit> rewardUnitList;

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        [ProtoMember(3)]
        public int DailyRewardMonth;

        [ProtoMember(4)]
        public int DailyRewardDay;
        
        /// <summary>
        /// Duration, not a point in time.
        /// </summary>
        [ProtoMember(5)]
        public TimeSpan DailyRewardNextTime;
        
        
        [ProtoMember(6)]
        public List<RewardNormalTypeResultUnit> RewardUnitList
        {
            // Never returns null. An empty list is created and kept on first read, also when the
            // message carried no rewards.
            get => this.rewardUnitList ?? (this.rewardUnitList = new List<RewardNormalTypeResultUnit>());
            set => this.rewardUnitList = value;
        }

        public int packet_id => 95;
    }
}
