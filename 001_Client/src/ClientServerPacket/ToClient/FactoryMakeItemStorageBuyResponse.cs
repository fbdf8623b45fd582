namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct FactoryMakeItemStorageBuyResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Tags 3 to 7 cover the payload, and declaration order differs from tag order.
        /// </summary>
        [ProtoMember(6)]
        public UserCost ChangedCurrency;
        [ProtoMember(7)]
        public int ChangedMakeItemQueueCount;
        [ProtoMember(4)]
        public int FactoryId;
        [ProtoMember(3)]
        public int FactoryMapStorageSlotKey;
        [ProtoMember(5)]
        public UserCost UsedCurrency;
        private int m_ResultNumber;
        private long m_TransactionSerial;
        [ProtoMember(1)]
        public int ResultNumber
        {
            get
            {
                return this.m_ResultNumber;
            }
            set
            {
                this.m_ResultNumber = value;
            }
        }
        [ProtoMember(2)]
        public long TransactionSerial
        {
            get
            {
                return this.m_TransactionSerial;
            }
            set
            {
                this.m_TransactionSerial = value;
            }
        }
        public int packet_id
        {
            get
            {
                return 0x36;
            }
        }
        /// <summary>
        /// Mixes the currency shortage codes with the factory and build codes. SUCCESS stays 0, so
        /// a default reply reads as a success.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 0x2bd,
            USER_GAME_DATA_MISMATCH = 0x1450,
            COIN_NOT_ENOUGH = 0x13ba,
            CASH_NOT_ENOUGH = 0x13ec,
            BUILD_NOT_COMPLETE = 0x14e6,
            FACTORY_INVALID_ID = 0x1676,
            FACTORY_NOT_EXIST = 0x1678
        }
    }
}
