/*
 * Protobuf contract carrying a user's basic game state in one reply: the result code and serial,
 * then tags 3 to 19 with gender, cash, coin, level, exp, names, map, town hall, treasure hall and
 * more. Most are plain public fields. MapSize and the two header values go through backing fields.
 * SuddenEventOpenList creates an empty list on first read, and SuddenEventOpenBitList wraps that
 * list without being serialized.
 */
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using VELROVIK.ShareDataFormat.Condition;
using VELROVIK.ShareDataFormat.Reward;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace VELROVIK.ClientServerPacket.ToClient
{
    [ProtoContract]
    public struct UserGameDataBasicResponseV2 : IToClientWithUser
    {
        #region 서버의 packet struct 데이터

        public enum Result : int
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
        }

        int sj;
        [ProtoMember(1)]
        public Int32 ResultNumber
        {
            get { return sj; }
            set { sj = value; }
        }

        long sk;
        [ProtoMember(2)]
        public Int64 TransactionSerial
        {
            get { return sk; }
            set { sk = value; }
        }


        [ProtoMember(3)]
        public CharacterGender Gender;

        [ProtoMember(4)]
        public Int32 PersonalityType;

        [ProtoMember(5)]
        public Int32 Cash;

        [ProtoMember(6)]
        public Int32 Coin;

        [ProtoMember(7)]
        public Int32 Level;

        [ProtoMember(8)]
        public Int32 Exp;

        [ProtoMember(9)]
        public ShareDataFormat.UserAvataData Avata;

        [ProtoMember(10)]
        public int MapPieceCount;

        [ProtoMember(11)]
        public int MapPiecePageCount;

        [ProtoMember(12)]
        public ShareDataFormat.UserTownHallData TownHall;

        /// <summary>
        /// TownName, NickName and SelfIntroduce stay null in a default instance or when the decoder
        /// never sets them.
        /// </summary>
        [ProtoMember(13)]
        public string TownName;

        [ProtoMember(14)]
        public string NickName;

        UserTileSize sl;
        [ProtoMember(15)]
        public UserTileSize MapSize
        {
            get { return sl; }
            set { sl = value; }
        }

        [ProtoMember(16)]
        public ShareDataFormat.UserMerchantWandererHouse MerchantWandererHouse;

        [ProtoMember(17)]
        public string SelfIntroduce;

        List<long> suddenEventOpenList;
        [ProtoMember(18)]
        public List<long> SuddenEventOpenList
        {
            // The empty list is created and stored on first read, so callers can add to it without
            // a null check.
            get { return suddenEventOpenList ?? (suddenEventOpenList = new List<long>()); }
            set { suddenEventOpenList = value; }
        }

        public BitList SuddenEventOpenBitList
        {
            // Each read builds a new BitList from SuddenEventOpenList, so it never gets null; it
            // has no ProtoMember tag and is not sent.
            get { return new BitList(SuddenEventOpenList); }
        }

        [ProtoMember(19)]
        public ShareDataFormat.UserTreasureHallData TreasureHall;

        public int packet_id { get { return 7; } }
        #endregion
    }
}
