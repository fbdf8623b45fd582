/*
 * Reply to moving a factory from a map slot into the inventory, as a protobuf-net struct. Along
 * with the shared result code and transaction serial, it returns the factory id and map index of
 * the removed factory and the resulting inventory record. packet_id gives the message number.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct FactoryInsertToInventoryFromMapResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Private backing fields sit among the tagged fields. Only the tags decide what is
        /// serialized, and these two are reached through the properties.
        /// </summary>
        private int m_ResultNumber;
        [ProtoMember(3)]
        public int FactoryId;
        [ProtoMember(5)]
        public UserFactoryOnInventory FactoryOnInventory;
        [ProtoMember(4)]
        public int MapIndex;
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
                return 0x2e;
            }
        }
        /// <summary>
        /// This has the most codes of the three map-to-inventory replies, mixing factory codes,
        /// map-piece codes and BUILD_NOT_COMPLETE.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 0x2bd,
            USER_GAME_DATA_MISMATCH = 0x1450,
            FACTORY_INVALID_ID = 0x1676,
            FACTORY_NOT_EXIST = 0x1678,
            FACTORY_ALREADY_EXIST = 0x1677,
            FACTORY_EXIST_MAKE_ITEM = 0x1679,
            MAP_PIECE_NOT_EXIST = 0x1612,
            MAP_PIECE_BUILDING_NOT_EXIST = 0x1614,
            MAP_PIECE_BUILDING_MISMATCH = 0x1615,
            BUILD_NOT_COMPLETE = 0x14e6
        }
    }
}
