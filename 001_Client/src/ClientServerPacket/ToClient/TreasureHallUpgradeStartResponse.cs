/*
 * Protobuf contract with the same five tags and types as the cash completion reply: result code,
 * transaction serial, treasure hall data and two UserCost values. Only the Result list and
 * packet_id 143 differ.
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
    public struct TreasureHallUpgradeStartResponse : IToClientWithUser
    {
        #region 서버의 packet struct 데이터

        public enum Result : int
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,

            // TreasureHallUpgradeCondition
            CONDITION_INVALID = 5001,   // 패킷 전송 시 보유 재화 값이 유효하지 않을 때

            TREASURE_HALL_ALREADY_UPGRADING = 6059,

            CASH_NOT_ENOUGH = 5100,
            COIN_NOT_ENOUGH = 5050,

            USER_GAME_DATA_MISMATCH = 5200, // 해당 유저 데이터가 존재하지 않을 때 반환할 데이터
        }


        int rp;
        [ProtoMember(1)]
        public Int32 ResultNumber
        {
            get { return rp; }
            set { rp = value; }
        }

        long rq;
        [ProtoMember(2)]
        public Int64 TransactionSerial
        {
            get { return rq; }
            set { rq = value; }
        }

        /// <summary>
        /// TreasureHall, UsedCurrency and ChangedCurrency are public fields with no lazy getter.
        /// Each holds what the decoder sets, or its type's default when the tag is absent.
        /// </summary>
        [ProtoMember(3)]
        public UserTreasureHallData TreasureHall;

        [ProtoMember(4)]
        public UserCost UsedCurrency;

        [ProtoMember(5)]
        public UserCost ChangedCurrency;

        public int packet_id { get { return 143; } }

        #endregion
    }
}
