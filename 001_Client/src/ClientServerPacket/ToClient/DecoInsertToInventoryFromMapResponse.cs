/*
 * Reply sent to the client after a decoration is taken off a map slot and put into the inventory,
 * as a protobuf-net contract struct. It carries the outcome code and transaction serial under tags
 * 1 and 2, then the map index and the acquired and changed decoration item records, while
 * packet_id returns a fixed message number.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct DecoInsertToInventoryFromMapResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Tags 3 to 5 fix each field on the wire. Source order does not matter, but changing a
        /// number breaks decoding by the other side.
        /// </summary>
        [ProtoMember(3)]
        public UserItem AcquiredDecoItem;
        [ProtoMember(5)]
        public UserItem ChangedDecoItem;
        [ProtoMember(4)]
        public int MapIndex;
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
                return 0x2f;
            }
        }
        /// <summary>
        /// ResultNumber is a plain int, so a code missing from this enum still decodes without
        /// error. Compare with a cast such as (int)Result.SLOT_NOT_ENOUGH.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 0x2bd,
            USER_GAME_DATA_MISMATCH = 0x1450,
            SLOT_NOT_ENOUGH = 0x14b4,
            MAP_PIECE_NOT_EXIST = 0x1612,
            MAP_PIECE_BUILDING_NOT_EXIST = 0x1614,
            MAP_PIECE_BUILDING_MISMATCH = 0x1615,
            ECO_INVALID_ID = 0x1806
        }
    }
}
