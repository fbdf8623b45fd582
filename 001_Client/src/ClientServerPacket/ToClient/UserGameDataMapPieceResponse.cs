using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using System.Collections.Generic;

namespace VELROVIK.ClientServerPacket.ToClient
{
    using ProtoBuf;
    /// <summary>
    /// Response for one page of the user's map pieces. PageIndex (tag 3) and MaxPage (tag 4) are
    /// plain ints. Nothing here keeps PageIndex below MaxPage or limits how many pieces come back,
    /// so a receiver checks before indexing.
    /// </summary>
    [ProtoContract]
    public struct UserGameDataMapPieceResponse : IToClientWithUser
    {
        #region IPacketData

        public int packet_id { get { return (int)PACKET_ID.RESPONSE_USER_GAMEDATA_MAPPIECE; } }

        #endregion

        #region 결과 관련 인덱스 사전
        /// <summary>
        /// Values are 0, 1 and 2 by declaration order, and 0 is SUCCESS.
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

        #region 통용 [int] PageIndex : 아이템 페이지 인덱스
        /// <summary>
        /// 통용 [int] PageIndex : 아이템 페이지 인덱스
        /// </summary>
        [ProtoMember(3)]
        public int PageIndex;
        #endregion

        #region 통용 [int] MaxPage : 최대 페이지 개수
        /// <summary>
        /// 통용 [int] MaxPage : 최대 페이지 개수
        /// </summary>
        [ProtoMember(4)]
        public int MaxPage;
        #endregion

        #region 통용 [List<UserMapPiece>] MapPieces : 유저의 맵 조각
        /// <summary>
        /// 통용 [List<UserMapPiece>] MapPieces : 유저의 맵 조각
        /// </summary>
        [ProtoMember(5)]
        public List<UserMapPiece> MapPieces
        {
            get
            {
                // An absent tag 5 yields an empty list, the same as a page with no pieces, rather
                // than null.
                if (m_MapPieces == null)
                {
                    m_MapPieces = new List<UserMapPiece>();
                }
                return m_MapPieces;
            }
            set { m_MapPieces = value; }
        }
        private List<UserMapPiece> m_MapPieces;
        #endregion
    }
}
