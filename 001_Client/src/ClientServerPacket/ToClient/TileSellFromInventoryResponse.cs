/*
 * Reply to selling a tile from the inventory, serialized by protobuf-net. After the result code
 * and transaction serial, it names the sold tile item, then gives the currency acquired, the
 * resulting balance and the changed tile item. packet_id gives its message number.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct TileSellFromInventoryResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Tag 3 belongs to SellTileItem, which is declared last; the tags, not the order, set the
        /// wire layout.
        /// </summary>
        [ProtoMember(4)]
        public UserCost AcquireCurrency;
        [ProtoMember(5)]
        public UserCost ChangedCurrency;
        [ProtoMember(6)]
        public UserItem ChangedTileItem;
        [ProtoMember(3)]
        public UserItem SellTileItem;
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
                return 0x34;
            }
        }
        /// <summary>
        /// TILE_NOT_ENOUGH takes the place of the decoration sale's DECO_NOT_ENOUGH, and the coin
        /// and cash limit codes keep the same numbers.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 0x2bd,
            USER_GAME_DATA_MISMATCH = 0x1450,
            TILE_NOT_ENOUGH = 0x1646,
            COIN_LIMIT_OVER = 0x13bb,
            CASH_LIMIT_OVER = 0x13ed
        }
    }
}
