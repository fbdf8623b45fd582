using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using System.Collections.Generic;

namespace VELROVIK.ClientServerPacket.ToClient
{
    using ProtoBuf;
    /// <summary>
    /// Response for the resource inventory. Tags 3 to 6 are public fields: InvenoryLevel,
    /// CurrentItemTotalCount, MaxItemTotalCount and SellResourceItem, and the list is tag 7.
    /// Nothing here keeps CurrentItemTotalCount at or below MaxItemTotalCount, or ties either total
    /// to ResourceItems.
    /// </summary>
    [ProtoContract]
    public struct UserGameDataResourceInventoryResponse : IToClientWithUser
    {
        #region IPacketData

        public int packet_id { get { return (int)PACKET_ID.RESPONSE_USER_GAMEDATA_RESOURCEINVENTORY; } }

        #endregion

        #region 결과 관련 인덱스 사전
        /// <summary>
        /// 0 is SUCCESS, so a struct left at its default reports success.
        /// </summary>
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

        #region 통용 [int] InvenoryLevel : 인벤토리 업그레이드 단계
        /// <summary>
        /// 통용 [int] InvenoryLevel : 인벤토리 업그레이드 단계
        /// </summary>
        [ProtoMember(3)]
        public int InvenoryLevel;
        #endregion

        #region 통용 [long] CurrentItemTotalCount : 현재 재화의 총량
        /// <summary>
        /// 통용 [long] CurrentItemTotalCount : 현재 재화의 총량
        /// </summary>
        [ProtoMember(4)]
        public long CurrentItemTotalCount;
        #endregion

        #region 통용 [long] MaxItemTotalCount : 인벤토리의 최대 저장 가능량
        /// <summary>
        /// 통용 [long] MaxItemTotalCount : 인벤토리의 최대 저장 가능량
        /// </summary>
        [ProtoMember(5)]
        public long MaxItemTotalCount;
        #endregion

        #region 통용 [UserSellResourceItem] SellResourceItem : 유저의 판매 재화 데이터
        /// <summary>
        /// 통용 [UserSellResourceItem] SellResourceItem : 유저의 판매 재화 데이터
        /// </summary>
        [ProtoMember(6)]
        public UserSellResourceItem SellResourceItem;
        #endregion

        #region 통용 [List<UserItem>] ResourceItems : 현재 인벤토리에 들어 있는 재화들
        /// <summary>
        /// 통용 [List<UserItem>] ResourceItems : 현재 인벤토리에 들어 있는 재화들
        /// </summary>
        [ProtoMember(7)]
        public List<UserItem> ResourceItems
        {
            get 
            {
                // A missing tag 7 or a null from the setter reads as an empty list. On a struct
                // copy the new list is kept only by that copy.
                if (m_ResourceItems == null)
                {
                    m_ResourceItems = new List<UserItem>();
                }
                return m_ResourceItems; 
            }
            set { m_ResourceItems = value; }
        }
        private List<UserItem> m_ResourceItems;
        #endregion
    }
}
