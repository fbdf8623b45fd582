using VELROVIK.ShareDataFormat;
using System.Collections.Generic;

namespace VELROVIK.ClientServerPacket.ToClient
{
    using OwlLibForUnity.Network;
    using ProtoBuf;

    /// <summary>
    /// Response for the consumable item inventory. Tag 4, MaxConsumableItemInventorySlot, is a
    /// plain public field, and nothing here keeps the list count at or below it. Tags 1 to 4 must
    /// stay fixed for both sides to decode.
    /// </summary>
    [ProtoContract]
    public struct UserGameDataConsumableItemInventoryListResponse : IToClientWithUser
    {
        #region IPacketData

        /// <summary>
        /// Computed rather than serialized. It maps this struct to
        /// RESPONSE_GAMEDATA_CONSUMABLEITEM_INVENTORY_LIST.
        /// </summary>
        public int packet_id { get { return (int)PACKET_ID.RESPONSE_GAMEDATA_CONSUMABLEITEM_INVENTORY_LIST; } }

        #endregion

        #region 결과 관련 인덱스 사전
        public enum Result
        {
            SUCCESS,
            UNKOWN_FAILED,
            INVALID_INPUT_PARAMETER,
        }
        #endregion

        #region 통용 [int] ResultNumber : 결과 오류 숫자
        /// <summary>
        /// 결과 오류 숫자 [ 프로토콜에 결과 값으로 설정된 숫자 값 참조 ]
        /// </summary>
        [ProtoMember(1)]
        public int ResultNumber
        {
            get { return m_ResultCode; }
            set { m_ResultCode = value; }
        }
        private int m_ResultCode;
        #endregion

        #region 통용 [long] TransactionSerial : 요청 받았을 때의 요청의 유일 값
        /// <summary>
        /// 통용 [long] TransactionSerial : 요청 받았을 때의 요청의 유일 값
        /// </summary>
        [ProtoMember(2)]
        public long TransactionSerial
        {
            get { return m_TransactionSerial; }
            set { m_TransactionSerial = value; }
        }
        private long m_TransactionSerial;
        #endregion

        #region 통용 [List<UserItem>] ConsumableItemInventoryList : 소모성 아이템 인벤토리 목록
        /// <summary>
        /// 통용 [List<UserItem>] ConsumableItemInventoryList : 소모성 아이템 인벤토리 목록
        /// </summary>
        [ProtoMember(3)]
        public List<UserItem> ConsumableItemInventoryList
        {
            get
            {
                // The ?? assignment stores a fresh empty list on first read, so a null given to
                // the setter comes back as an empty list.
                return consumableItemInventoryList ?? (consumableItemInventoryList = new List<UserItem>());
            }
            set { consumableItemInventoryList = value; }
        }
        private List<UserItem> consumableItemInventoryList;
        #endregion

        #region 통용 [int] MaxConsumableItemInventorySlot : 소모성 아이템 인벤토리에 최대 슬롯 개수
        /// <summary>
        /// 통용 [int] MaxConsumableItemInventorySlot : 소모성 아이템 인벤토리에 최대 슬롯 개수
        /// </summary>
        [ProtoMember(4)]
        public int MaxConsumableItemInventorySlot;
        #endregion
    }
}
