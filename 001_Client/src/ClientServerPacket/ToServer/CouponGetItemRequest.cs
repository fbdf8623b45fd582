/*
 * Defines the protobuf request that sends a coupon serial entered by the user to the server, along
 * with the shared user identity header. It reports a non-transactionable packet under its own
 * packet id.
 */
using System;
using ProtoBuf;
using OwlLibForUnity.Network;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// [요청] 쿠폰 번호를 입력한다
    /// </summary>
    [ProtoContract]
    public struct CouponGetItemRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// This is a plain field, not a property. Protobuf still serializes it because of its
        /// member tag.
        /// </summary>
        [ProtoMember(4)]
        public string CouponSerial;

        public bool IsTransactionable
        {
            get
            {
                return false;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.COUPON_GET_ITEM_REQ;
            }
        }
    }

}
