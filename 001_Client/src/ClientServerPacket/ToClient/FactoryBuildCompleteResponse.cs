/*
 * Reply confirming that a factory's construction has finished, as a protobuf-net struct. After the
 * result code and transaction serial, it returns the factory id and the updated on-map factory
 * record, and packet_id returns the number that identifies this message.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct FactoryBuildCompleteResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        [ProtoMember(4)]
        public UserFactoryOnMap ChangedFactoryOnMap;
        [ProtoMember(3)]
        public int FactoryId;
        private int m_ResultNumber;
        private long m_TransactionSerial;
        /// <summary>
        /// The setter stores any int without a check, so values outside Result are kept and
        /// serialized unchanged.
        /// </summary>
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
                return 0x3f;
            }
        }
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 0x2bd,
            USER_GAME_DATA_MISMATCH = 0x1450,
            FACTORY_INVALID_ID = 0x1676,
            FACTORY_NOT_EXIST = 0x1678,
            /// <summary>
            /// Codes travel as numbers, so the member names, as spelled, matter only to source
            /// code.
            /// </summary>
            BULID_ALREADY_COMPLETE = 0x14e7,
            BUILD_NOT_COMPLETE = 0x14e6
        }
    }
}
