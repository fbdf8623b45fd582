/*
 * Returns the user's cash shop buy record book as a protobuf-net message with result code,
 * transaction serial and a list of long values at tags 1 to 3. CashShopBuyRecordBookBitList wraps
 * that list in a BitList, going through the lazy getter so the list passed in is never null.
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
    public struct UserGameDataCashShopBuyRecordListResponse : IToClientWithUser
    {
        #region IPacketData

        /// <summary>
        /// Not a ProtoMember, so it is not written to the wire; it returns the fixed PACKET_ID for
        /// this response.
        /// </summary>
        public int packet_id { get { return (int)PACKET_ID.RESPONSE_USER_GAMEDATA_CASH_SHOP_BUY_RECORD_LIST; } }

        #endregion

        #region 결과 관련 인덱스 사전
        /// <summary>
        /// SUCCESS is 0, UNKOWN_FAILED 1 and INVALID_INPUT_PARAMETER 2 by default enum numbering;
        /// ResultNumber carries one of these as a plain int.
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

        #region 통용 [List<long>] CashShopBuyRecordBookList : 아이템 상점 구매 기록 목록
        /// <summary>
        /// 통용 [List<long>] CashShopBuyRecordBookList : 아이템 상점 구매 기록 목록
        /// </summary>
        [ProtoMember(3)]
        public List<long> CashShopBuyRecordBookList
        {
            get
            {
                // Because this is a struct, the list is cached only in the instance the getter
                // runs on; reading through a copy caches in that copy.
                if (m_CashShopBuyRecordBookList == null)
                {
                    m_CashShopBuyRecordBookList = new List<long>();
                }
                return m_CashShopBuyRecordBookList;
            }
            set { m_CashShopBuyRecordBookList = value; }
        }
        private List<long> m_CashShopBuyRecordBookList;

        /// <summary>
        /// Has no ProtoMember, so it exists only on the client; every read constructs a new BitList
        /// from the current list, so store the result when it is needed more than once.
        /// </summary>
        public BitList CashShopBuyRecordBookBitList
        {
            get
            {
                return new BitList(CashShopBuyRecordBookList);
            }
        }
        #endregion
	}
}
