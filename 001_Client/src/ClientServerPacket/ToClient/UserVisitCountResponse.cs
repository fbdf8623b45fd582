/*
 * Protobuf contract holding a result code, a transaction serial and two Int32 counts, all as
 * auto-properties; packet_id is the constant 157.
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
    public struct UserVisitCountResponse : IToClientWithUser
    {
        #region 서버의 packet struct 데이터

        public enum Result : int
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
        }

        [ProtoMember(1)]
        public Int32 ResultNumber
        {
            get; set;
        }

        [ProtoMember(2)]
        public Int64 TransactionSerial
        {
            get; set;
        }

        /// <summary>
        /// TotalCount and TodayCount are plain Int32 values at tags 3 and 4. A default instance
        /// reads 0 for both, and its ResultNumber 0 means SUCCESS.
        /// </summary>
        [ProtoMember(3)]
        public Int32 TotalCount
        {
            get; set;
        }

        [ProtoMember(4)]
        public Int32 TodayCount
        {
            get; set;
        }

        public int packet_id { get { return 157; } }
        #endregion
    }
}
