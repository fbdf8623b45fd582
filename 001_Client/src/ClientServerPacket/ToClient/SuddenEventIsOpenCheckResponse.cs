/*
 * Protobuf contract holding a result code, a transaction serial and one isOpen flag. The two
 * numeric properties read and write private backing fields. The members in the second region have
 * no ProtoMember tag, so they are constants and not part of the wire data.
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
    public struct SuddenEventIsOpenCheckResponse : IToClientWithUser
    {
        #region 서버의 packet struct 데이터

        public enum Result : int
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
        }

        int rn;
        [ProtoMember(1)]
        public Int32 ResultNumber
        {
            get { return rn; }
            set { rn = value; }
        }

        long ro;
        [ProtoMember(2)]
        public Int64 TransactionSerial
        {
            get { return ro; }
            set { ro = value; }
        }

        [ProtoMember(3)]
        public bool isOpen;
        #endregion

        #region 빈 함수 만들기

        /// <summary>
        /// Fixed at false for this type, whatever the decoded fields hold.
        /// </summary>
        public bool IsTransactionable { get { return false; } }
        public int packet_id { get { return 133; } }

        #endregion
    }
}
