/*
 * Reply to a decoration inventory upgrade, serialized by protobuf-net. Besides the shared result
 * code and transaction serial, it reports the currency spent, the currency balance after the
 * change and the new inventory level. It also gives both the new slot maximum and the number of
 * slots added, and packet_id returns the message number.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct DecoInventoryUpgradeResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        [ProtoMember(3)]
        public UserCost UsedCurrency;
        [ProtoMember(4)]
        public UserCost ChangedCurrency;
        [ProtoMember(5)]
        public int DecoInventoryLevel;
        [ProtoMember(6)]
        public int MaxDecoInventorySlot;
        [ProtoMember(7)]
        public int AddedDecoInventorySlot;
        /// <summary>
        /// These are private and untagged, so protobuf-net reads and writes them only through the
        /// ResultNumber and TransactionSerial properties.
        /// </summary>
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
                return 0x31;
            }
        }
        /// <summary>
        /// A default instance has ResultNumber 0, which equals SUCCESS, so an unfilled reply reads
        /// as a success.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 0x2bd,
            USER_GAME_DATA_MISMATCH = 0x1450,
            CASH_NOT_ENOUGH = 0x13ec,
            COIN_NOT_ENOUGH = 0x13ba
        }
    }
}
