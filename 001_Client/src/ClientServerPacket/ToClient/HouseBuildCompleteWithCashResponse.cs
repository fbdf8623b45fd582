/*
 * Reply to finishing a house's construction by paying currency, as a protobuf-net struct. After
 * the result code and transaction serial, tags 3 to 6 carry the house id, the currency used, the
 * balance afterwards and the updated on-map house record. packet_id gives its message number.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct HouseBuildCompleteWithCashResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Fields appear in the order 6, 5, 3, 4 in source, but only the tag numbers set the
        /// encoded layout.
        /// </summary>
        [ProtoMember(6)]
        public UserHouseOnMap ChangedHouseOnMap;
        [ProtoMember(5)]
        public UserCost ChangedCurrency;
        [ProtoMember(3)]
        public int HouseId;
        [ProtoMember(4)]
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
                return 0x41;
            }
        }
        /// <summary>
        /// Shares its pay-to-complete codes with the factory version, including
        /// INVALID_SYNC_CALCULATE_TIME_PER_CASH, with the same numbers.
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
            INVALID_SYNC_CALCULATE_TIME_PER_CASH = 0xfa2,
            BULID_ALREADY_COMPLETE = 0x14e7,
            HOUSE_NOT_EXIST = 0x16ab
        }
    }
}
