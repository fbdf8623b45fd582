namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct AccountGoogleUnRegeditResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        /// <summary>
        /// Same codes as AccountFacebookUnRegeditResponse.Result; 6402 is the only account-specific
        /// failure here.
        /// </summary>
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            USER_NOT_EXIST = 1004,
            ACCOUNT_REGEDIT_NOT_EXIST_ID_USER = 6402
        }

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        [ProtoMember(3)] public long UserKey { get; set; }

        /// <summary>
        /// Computed and not a proto member, so it is never on the wire.
        /// </summary>
        public bool IsTransactionable => false;
        

        public int packet_id => 99;
    }
}
