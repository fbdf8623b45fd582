namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct ChangeUserNameResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Codes are not in numeric order; NICK_NAME_ALREADY_EXIST is 1003 while the nickname check
        /// is 6700. Only the values matter on the wire.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,
            USER_GAME_DATA_MISMATCH = 5200,
            RESOURCE_ITEM_INVALID_ID = 5553,
            BEFORE_AFTER_EQUALS_DATA = 6500,
            CASH_NOT_ENOUGH = 5100,
            
            INVALID_NICK_NAME = 6700,
            NICK_NAME_ALREADY_EXIST = 1003,
        }

        /// <summary>
        /// Not created lazily; it is null when tag 3 is absent.
        /// </summary>
        private string changedUserName;

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        [ProtoMember(3)] public string ChangedUserName { get => this.changedUserName; set => this.changedUserName = value; }

        [ProtoMember(4)]
        public int CurrentCash;

        public int packet_id => 105;
    }
}
