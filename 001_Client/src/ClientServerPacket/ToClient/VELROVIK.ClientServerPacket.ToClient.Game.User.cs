/*
 * Carries the reply to a house-gacha free cool-down list request: a result code, a transaction
 * serial and the cool-down slot records, each bound to a protobuf field number for protobuf-net.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    [global::ProtoBuf.ProtoContract()]
    public struct UserGameDataHouseGachaFreeCoolDownListResponse : IToClientWithUser
    {
        [global::ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public long TransactionSerial { get; set; }

        private System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserCoolDownSlotData> houseGachaFreeCoolDownSlotList;
        [global::ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserCoolDownSlotData> HouseGachaFreeCoolDownSlotList
        {
            // Makes an empty list on first read, so a reply with no slots reads as empty, not
            // null; because this is a struct, the new list is stored in whichever copy the getter
            // ran on.
            get => houseGachaFreeCoolDownSlotList ?? (houseGachaFreeCoolDownSlotList = new System.Collections.Generic.List<VELROVIK.ShareDataFormat.UserCoolDownSlotData>());
            set => houseGachaFreeCoolDownSlotList = value;
        }
        public int packet_id => 148;

        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
        }
    }
}
