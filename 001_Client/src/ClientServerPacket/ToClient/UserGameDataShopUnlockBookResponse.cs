/*
 * Returns a user's unlocked set ids for houses, factories, decos and tiles as a protobuf-net
 * message: result code and transaction serial at tags 1 and 2, then one list of long ids per
 * category at tags 3 to 6. Each list is created on first read so it is never null, and each has a
 * companion BitList property that wraps it. The BitList properties have no ProtoMember, so only
 * the four lists travel on the wire and the BitLists are built on the client when read.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using System.Collections.Generic;

namespace VELROVIK.ClientServerPacket.ToClient
{
    using ProtoBuf;
    [ProtoContract]
    public struct UserGameDataShopUnlockBookResponse : IToClientWithUser
    {
        #region IPacketData

        /// <summary>
        /// Computed and not serialized; it yields this response's PACKET_ID.
        /// </summary>
        public int packet_id { get { return (int)PACKET_ID.RESPONSE_USER_GAMEDATA_SHOP_UNLOCK_BOOK; } }

        #endregion

        #region 결과 관련 인덱스 사전
        /// <summary>
        /// Values 0, 1 and 2 by default numbering; ResultNumber carries one of them as an int and a
        /// new struct starts at SUCCESS.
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

        #region 통용 [List<long>] HouseUnlockBook : 해금 된 집 set id 목록
        /// <summary>
        /// 통용 [List<long>] HouseUnlockBook : 해금 된 집 set id 목록
        /// </summary>
        [ProtoMember(3)]
        public List<long> HouseUnlockBook
        {
            get 
            {
                // Replaces an unset or null field with an empty list; as this is a struct, the
                // list is cached only in the instance the getter runs on.
                if (m_HouseUnlockBook == null)
                {
                    m_HouseUnlockBook = new List<long>();
                }
                return m_HouseUnlockBook; 
            }
            set { m_HouseUnlockBook = value; }
        }
        private List<long> m_HouseUnlockBook;

        /// <summary>
        /// Each read builds a new BitList from HouseUnlockBook through its lazy getter; store the
        /// result when it is needed more than once.
        /// </summary>
        public BitList HouseUnlockBookBitList
        {
            get
            {
                return new BitList(HouseUnlockBook);
            }
        }
        #endregion

        #region 통용 [List<long>] FactoryUnlockBook : 해금 된 팩토리 set id 목록
        /// <summary>
        /// 통용 [List<long>] FactoryUnlockBook : 해금 된 팩토리 set id 목록
        /// </summary>
        [ProtoMember(4)]
        public List<long> FactoryUnlockBook
        {
            get 
            {
                // Same lazy rule as the house list: a null field becomes an empty list on read.
                if (m_FactoryUnlockBook == null)
                {
                    m_FactoryUnlockBook = new List<long>();
                }
                return m_FactoryUnlockBook; 
            }
            set { m_FactoryUnlockBook = value; }
        }
        private List<long> m_FactoryUnlockBook;

        /// <summary>
        /// Builds a fresh BitList from FactoryUnlockBook on every access and is not serialized.
        /// </summary>
        public BitList FactoryUnlockBookBitList
        {
            get
            {
                return new BitList(FactoryUnlockBook);
            }
        }
        #endregion

        #region 통용 [List<long>] DecoSetUnlockBook : 해금 된 장식 set id 목록
        /// <summary>
        /// 통용 [List<long>] DecoSetUnlockBook : 해금 된 장식 set id 목록
        /// </summary>
        [ProtoMember(5)]
        public List<long> DecoSetUnlockBook
        {
            get 
            {
                // An unset or null deco set list is replaced by an empty one, so the BitList below
                // always gets a list.
                if (m_DecoSetUnlockBook == null)
                {
                    m_DecoSetUnlockBook = new List<long>();
                }
                return m_DecoSetUnlockBook; 
            }
            set { m_DecoSetUnlockBook = value; }
        }
        private List<long> m_DecoSetUnlockBook;

        /// <summary>
        /// Constructs a new BitList from DecoSetUnlockBook on each read; not part of the message.
        /// </summary>
        public BitList DecoSetUnlockBookBitList
        {
            get
            {
                return new BitList(DecoSetUnlockBook);
            }
        }
        #endregion

        #region 통용 [List<long>] TileSetUnlockBook : 해금 된 타일 set id 목록
        /// <summary>
        /// 통용 [List<long>] TileSetUnlockBook : 해금 된 타일 set id 목록
        /// </summary>
        [ProtoMember(6)]
        public List<long> TileSetUnlockBook
        {
            get
            {
                // A null tile set list becomes an empty list on read, like the other three
                // categories.
                if (m_TileSetUnlockBook == null)
                {
                    m_TileSetUnlockBook = new List<long>();
                }
                return m_TileSetUnlockBook;
            }
            set { m_TileSetUnlockBook = value; }
        }
        private List<long> m_TileSetUnlockBook;

        /// <summary>
        /// Wraps TileSetUnlockBook in a newly built BitList on every access; it has no ProtoMember
        /// and is never sent.
        /// </summary>
        public BitList TileSetUnlockBookBitList
        {
            get
            {
                return new BitList(TileSetUnlockBook);
            }
        }
        #endregion
    }
}
