/*
 * Protobuf contract holding a result code, a transaction serial, the treasure hall data and two
 * UserCost values. It repeats tags 1 to 3 of the plain completion reply and adds UsedCurrency and
 * ChangedCurrency at tags 4 and 5.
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
    public struct TreasureHallUpgradeCompleteWithCashResponse : IToClientWithUser
    {
        #region 서버의 packet struct 데이터

        /// <summary>
        /// Result values are listed out of numeric order, which is harmless because only the
        /// numbers matter. ResultNumber carries them as Int32, so a value such as 4002 must match
        /// the sender's numbering.
        /// </summary>
        public enum Result : int
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,

            TREASURE_HALL_NOT_UPGRADING = 6061,
            INVALID_SYNC_STATIC_GAME_DATA = 4001,
            INVALID_SYNC_CALCULATE_TIME_PER_CASH = 4002,
            INVALID_SYNC_TIME = 4003,

            CASH_NOT_ENOUGH = 5100,

            USER_GAME_DATA_MISMATCH = 5200, // 해당 유저 데이터가 존재하지 않을 때 반환할 데이터
        }

        int rt;
        [ProtoMember(1)]
        public Int32 ResultNumber
        {
            get { return rt; }
            set { rt = value; }
        }

        long ru;
        [ProtoMember(2)]
        public Int64 TransactionSerial
        {
            get { return ru; }
            set { ru = value; }
        }

        [ProtoMember(3)]
        public UserTreasureHallData TreasureHall;

        [ProtoMember(4)]
        public UserCost UsedCurrency;

        [ProtoMember(5)]
        public UserCost ChangedCurrency;

        public int packet_id { get { return 145; } }
        #endregion
    }
}
