namespace VELROVIK.ClientServerPacket.ToClient
{
    using System.Collections.Generic;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct OptionStateResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2
        }

        private List<BenderTypes> loginList;

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        [ProtoMember(3)] public long UserKey { get; set; }

        /// <summary>
        /// Defaults to false when tag 4 is absent from the message.
        /// </summary>
        [ProtoMember(4)] public bool IsIgnorePush { get; set; }

        [ProtoMember(5)]
        public List<BenderTypes> LoginList { 
            // Never null to readers. An empty list is created on first read and stored in this
            // instance.
            get => this.loginList ?? (this.loginList = new List<BenderTypes>());
            set => this.loginList = value; }
        
        public bool IsTransactionable => false;

        public int packet_id => 96;
    }
}
