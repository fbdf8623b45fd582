/*
 * Defines the request the client sends to the server for an in-app cash shop purchase, as a
 * protobuf contract struct. It carries the user identity header (transaction serial, user key,
 * token), the store receipt data (market, order id, receipt token), which product is bought, the
 * currency spent and gained, reward storage slots, and the client's current coin and cash. Its
 * packet_id property ties the struct to its enum packet id, and IsTransactionable reports false.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// [요청] 캐시 샵 - 인앱 상품 구매
    /// </summary>
    [ProtoContract]
    public struct CashShopBuyCashInAppProductRequest : IToServerWithUser, IPacketData
    {
        /// <summary>
        /// No member of this struct reads the constant, but an EventCashShopProductKey left at its
        /// int default already equals it.
        /// </summary>
        public const int EVENT_CASH_SHOP_PRODUCT_KEY_NONE = 0;

        /// <summary>
        /// Protobuf matches members by these tag numbers, not by name, so renumbering a tag breaks
        /// decoding on the other side.
        /// </summary>
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        [ProtoMember(4)]
        public MarketTypes MaketType;

        [ProtoMember(5)]
        public String OrderId;

        [ProtoMember(6)]
        public String ReceiptToken;

        [ProtoMember(7)]
        public CashShopProductTableTypes CashShopProductTableType;

        [ProtoMember(8)]
        public int CashShopProductId;

        [ProtoMember(9)]
        public int EventCashShopProductKey;

        [ProtoMember(10)]
        public UserCost UseCurrency;

        [ProtoMember(11)]
        public UserCost AcquireCurrency;

        private List<UserStorageSlot> acquireRewardStorageSlotList;

        [ProtoMember(12)]
        public List<UserStorageSlot> AcquireRewardStorageSlotList
        {
            // The getter creates the list on first read, so callers never get null, even after a
            // set to null or after decoding a message with no slots. Because this is a struct, the
            // new list is stored only in the instance the getter runs on, and a copy made before
            // that read still holds null.
            get
            {
                if (this.acquireRewardStorageSlotList == null)
                {
                    this.acquireRewardStorageSlotList = new List<UserStorageSlot>();
                }
                return this.acquireRewardStorageSlotList;
            }
            set
            {
                this.acquireRewardStorageSlotList = value;
            }
        }

        [ProtoMember(13)]
        public int CurrentCoin;

        [ProtoMember(14)]
        public int CurrentCash;

        public bool IsTransactionable
        {
            get
            {
                // This fixed value belongs to the packet type and does not depend on field
                // contents.
                return false;
            }
        }

        public int packet_id
        {
            get
            {
                // The enum member is cast to int. Each request struct in these files returns a
                // different member.
                return (int)ClientServerPacketIds.CASH_SHOP_BUY_CASH_IN_APP_PRODUCT_REQ;
            }
        }
    }

}
