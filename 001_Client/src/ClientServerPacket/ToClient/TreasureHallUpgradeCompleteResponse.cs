/*
 * Protobuf contract returning a result code, a transaction serial and a UserTreasureHallData
 * value. Each ProtoMember number is the field's identity on the wire, so renumbering breaks
 * decoding of messages from a peer that uses the old tags.
 */
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using VELROVIK.ShareDataFormat.Condition;
using VELROVIK.ShareDataFormat.Reward;
using OwlLibForUnity.Network;
using ProtoBuf;
using System;

namespace VELROVIK.ClientServerPacket.ToClient
{
    [ProtoContract]
    public struct TreasureHallUpgradeCompleteResponse : IToClientWithUser
    {
        #region 서버의 packet struct 데이터

        public enum Result : int
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,

            TREASURE_HALL_NOT_UPGRADING = 6061,
            INVALID_SYNC_TIME = 4003,
        }

        int rr;
        /// <summary>
        /// ResultNumber is a plain Int32: 6061 casts to TREASURE_HALL_NOT_UPGRADING, and a number
        /// missing from Result still decodes and casts to an unnamed value.
        /// </summary>
        [ProtoMember(1)]
        public Int32 ResultNumber
        {
            get { return rr; }
            set { rr = value; }
        }

        long rs;
        [ProtoMember(2)]
        public Int64 TransactionSerial
        {
            get { return rs; }
            set { rs = value; }
        }

        [ProtoMember(3)]
        public UserTreasureHallData TreasureHall;

        public int packet_id { get { return 144; } }
        #endregion
    }
}
