/*
 * Defines the protobuf request to finish a wandering merchant's house upgrade by paying cash. It
 * sends the identity header, the current house level, the current coin and cash, and the UseCost
 * being spent. It reports IsTransactionable as true under its own packet id.
 */
using System;
using ProtoBuf;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// [요청] [방랑 상인의 집] 업그레이드 완료 - 캐시
    /// </summary>
    [ProtoContract]
    public struct MerchantWandererHouseUpgradeCompleteWithCashRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// The client's view of the level and balances, sent next to the cost, so the server can
        /// compare them with its own state.
        /// </summary>
        [ProtoMember(4)]
        public int CurrentMerchantWandererHouseLevel;

        [ProtoMember(5)]
        public int CurrentCoin;

        [ProtoMember(6)]
        public int CurrentCash;

        [ProtoMember(7)]
        public UserCost UseCost;

        public bool IsTransactionable
        {
            get
            {
                return true;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.MERCHANT_WANDERER_HOUSE_UPGRADE_COMPLETE_WITH_CASH_REQ;
            }
        }
    }

}
