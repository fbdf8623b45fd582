namespace VELROVIK.ClientServerPacket.ToClient
{
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct AccountGoogleRegeditResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// The codes equal those in AccountFacebookRegeditResponse.Result; the packet_id, 98 here,
        /// is what differs.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            USER_NOT_EXIST = 1004,
            ACCOUNT_BENDER_VALIDATE_FAILED = 5451,
            ACCOUNT_REGEDIT_ALREADY_ID = 6400,
            ACCOUNT_REGEDIT_ALREADY_ID_USER = 6401
        }

        /// <summary>
        /// Raw int; codes outside the enum still decode.
        /// </summary>
        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        [ProtoMember(3)] public long UserKey { get; set; }

        public bool IsTransactionable => false;

        public int packet_id => 98;
    }
}
