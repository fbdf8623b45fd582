namespace VELROVIK.ClientServerPacket.ToClient
{
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct ChangeTownNameResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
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
        }

        /// <summary>
        /// No lazy default, so ChangedTownName stays null when tag 3 is absent from the message.
        /// </summary>
        private string changedTownName;

        [ProtoMember(1)] public int ResultNumber { get; set; }

        [ProtoMember(2)] public long TransactionSerial { get; set; }

        [ProtoMember(3)] public string ChangedTownName { get => this.changedTownName; set => this.changedTownName = value; }

        /// <summary>
        /// Public field; protobuf-net serializes it under tag 4 just like the properties.
        /// </summary>
        [ProtoMember(4)]
        public int CurrentCash;

        public int packet_id => 106;
    }
}
