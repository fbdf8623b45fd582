using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using VELROVIK.ShareDataFormat.Condition;
using VELROVIK.ShareDataFormat.Reward;
using OwlLibForUnity.Network;
using ProtoBuf;
using System;

namespace VELROVIK.ClientServerPacket.ToClient
{
    /// <summary>
    /// Single-draw counterpart of the multi reply. Tags 1 to 5 are the same, but tag 6 holds one
    /// result unit instead of a list.
    /// </summary>
    [ProtoContract]
    public struct HouseGachaShopBuyWithCurrencyForSingleResponse : IToClientWithUser
    {
        #region 서버의 packet struct 데이터

        /// <summary>
        /// The numbers match the multi-draw reply exactly, so a change here belongs there too.
        /// </summary>
        public enum Result : int
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 701,

            USER_GAME_DATA_MISMATCH = 5200, // 해당 유저 데이터가 존재하지 않을 때 반환할 데이터

            // 픽업 불가능
            INVALID_SYNC_STATIC_GAME_DATA = 4001,   // 유저 게임 데이터의 sync(서버 시간 + 유저 정적 게임 데이터 변경)가 맞지 않음

            // 재화 부족
            CASH_NOT_ENOUGH = 5100,                // 보석 부족
            CASH_LIMIT_OVER = 5101,                // 캐시 제한 초과 // 보유 보석 한계(9999) 초과
            COIN_NOT_ENOUGH = 5050,                // 골드 부족
            COIN_LIMIT_OVER = 5051,                // 코인 제한 초과 // 보유 골드 한계(9,999,999) 초과

            // 인벤토리 부족
            RESOURCE_INVENTORY_MAX_CAPACITY = 5550,        // 재료 인벤토리 최대 용량 초과(200종류)
            RESOURCE_ITEM_INVALID_ID = 5553,              // 잘못된 재료 아이템 uid

            // 고유 공방
            FACTORY_INVALID_ID = 5750,
            FACTORY_ALREADY_EXIST = 5751, // 잘못된 공방 id

            // 슬롯 부족
            SLOT_NOT_ENOUGH = 5300,                // 도감 슬롯 부족

            // 보상 아이템
            REWARD_ITEM_INVALID_INFO = 5400,       // 보상 아이템 정보(탑, 맵조각 등)가 잘못된 경우

            HOUSE_INVALID_ID = 5800,
            HOUSE_ALREADY_EXIST = 5801,
        }

        int rv;
        /// <summary>
        /// Holds a Result as an int; the default 0 is SUCCESS.
        /// </summary>
        [ProtoMember(1)]
        public Int32 ResultNumber
        {
            get { return rv; }
            set { rv = value; }
        }

        long rw;
        [ProtoMember(2)]
        public Int64 TransactionSerial
        {
            get { return rw; }
            set { rw = value; }
        }


        [ProtoMember(3)]
        public Int32 HouseGachaShopProductUid;

        [ProtoMember(4)]
        public UserCost UsedCurrency;

        [ProtoMember(5)]
        public UserCost ChangedCurrency;

        RewardNormalTypeResultUnit houseGachaResultUnit;
        [ProtoMember(6)]
        public RewardNormalTypeResultUnit HouseGachaResultUnit
        {
            // Creates and stores an empty unit on first read when none was set.
            get { return houseGachaResultUnit ?? (houseGachaResultUnit = new RewardNormalTypeResultUnit()); }
            set { houseGachaResultUnit = value; }
        }

        /// <summary>
        /// 149.
        /// </summary>
        public int packet_id { get { return 149; } }

        #endregion
    }
}
