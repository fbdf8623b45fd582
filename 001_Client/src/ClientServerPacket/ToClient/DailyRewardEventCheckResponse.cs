namespace VELROVIK.ClientServerPacket.ToClient
{
    using System;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct DailyRewardEventCheckResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Shares its codes with DailyRewardEventGetItemResponse.Result, so 6250 and 6251 mean the
        /// same in both replies.
        /// </summary>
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

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        [ProtoMember(3)]
        public int DailyRewardMonth;

        [ProtoMember(4)]
        public int DailyRewardDay;
        
        /// <summary>
        /// A TimeSpan is a duration, not a clock time; any reference point for it is fixed by the
        /// sender.
        /// </summary>
        [ProtoMember(5)]
        public TimeSpan DailyRewardNextTime;
        
        [ProtoMember(6)]
        public int LastRewardMonth;
        
        [ProtoMember(7)]
        public int LastRewardDayCount;
        
        public int packet_id => 113;
    }
}
