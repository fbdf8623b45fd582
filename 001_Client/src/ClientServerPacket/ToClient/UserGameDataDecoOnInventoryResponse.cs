/*
 * Returns the user's deco inventory as a protobuf-net message: result code and transaction serial
 * at tags 1 and 2, the items as a list of UserItem at tag 3, and the inventory level and maximum
 * slot count at tags 4 and 5. The item list is created lazily so readers never get null, while the
 * two int values are plain fields behind properties.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using System.Collections.Generic;

namespace VELROVIK.ClientServerPacket.ToClient
{
    using ProtoBuf;
    [ProtoContract]
    public struct UserGameDataDecoOnInventoryResponse : IToClientWithUser
    {
        #region IPacketData

        /// <summary>
        /// Has no ProtoMember, so it is not serialized; it returns the PACKET_ID that marks this
        /// response.
        /// </summary>
        public int packet_id { get { return (int)PACKET_ID.RESPONSE_USER_GAMEDATA_DECOONINVENTORY; } }

        #endregion

        #region 결과 관련 인덱스 사전
        /// <summary>
        /// Values are 0, 1 and 2 by default numbering; ResultNumber holds one of them as an int,
        /// and a new struct starts at SUCCESS.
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

        #region 통용 [DecoOnInventory] DecosOnInventory : 유저의 장식 인벤토리에 있는 장식들
        /// <summary>
        /// 통용 [DecoOnInventory] DecosOnInventory : 유저의 장식 인벤토리에 있는 장식들
        /// </summary>
        [ProtoMember(3)]
        public List<UserItem> DecosOnInventory
        {
            get
            {
                // Swaps a null field for an empty list; as this is a struct, the new list stays
                // only in the instance this getter runs on, so reading through a copy leaves the
                // original field null.
                if (m_DecosOnInventory == null)
                {
                    m_DecosOnInventory = new List<UserItem>();
                }
                return m_DecosOnInventory;
            }
            set { m_DecosOnInventory = value; }
        }
        private List<UserItem> m_DecosOnInventory;
        #endregion

        #region 통용 [int] DecoInventoryLevel : 장식 인벤토리 레벨
        /// <summary>
        /// 통용 [int] DecoInventoryLevel : 장식 인벤토리 레벨
        /// </summary>
        [ProtoMember(4)]
        public int DecoInventoryLevel
        {
            // Tag 4; if the message omits it, the struct default 0 remains.
            get { return m_DecoInventoryLevel; }
            set { m_DecoInventoryLevel = value; }
        }
        private int m_DecoInventoryLevel;
        #endregion

        #region 통용 [int] MaxDecoInventorySlot : 장식 인벤토리에 최대 슬롯 개수
        /// <summary>
        /// 통용 [int] MaxDecoInventorySlot : 장식 인벤토리에 최대 슬롯 개수
        /// </summary>
        [ProtoMember(5)]
        public int MaxDecoInventorySlot
        {
            // Tag 5; like the level it keeps its default 0 when absent, and nothing here ties it
            // to the number of entries in DecosOnInventory.
            get { return m_MaxDecoInventorySlot; }
            set { m_MaxDecoInventorySlot = value; }
        }
        private int m_MaxDecoInventorySlot;
        #endregion      

    }
}
