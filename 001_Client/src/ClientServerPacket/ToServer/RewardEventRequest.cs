/*
 * Defines two protobuf requests for the 31-day attendance event: one checks the attendance state
 * and one claims the item for a given month and day. Both use the shared identity header at tags
 * 1–3. Only the claim request carries payload and a lazily created reward slot list, and only it
 * reports IsTransactionable as true.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// [요청] 31 출석 이벤트 - 아이템 지급
    /// </summary>
    [ProtoContract]
    public struct DailyRewardEventGetItemRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// Month and day are plain ints, and nothing in this struct checks their range. With the
        /// 31-day event, day is expected to fall within one month.
        /// </summary>
        [ProtoMember(4)]
        public int DailyRewardMonth;

        [ProtoMember(5)]
        public int DailyRewardDay;

        private List<UserStorageSlot> acquireRewardStorageSlotList;

        [ProtoMember(6)]
        public List<UserStorageSlot> AcquireRewardStorageSlotList
        {
            // The getter returns a new empty list when none has been set, so code can add acquired
            // slots right away. Because the struct holds the field, the list lives only in the
            // copy whose getter ran.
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
                return (int)ClientServerPacketIds.DAILY_REWARD_EVENT_GET_ITEM_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 31 출석 이벤트 - 체크
    /// </summary>
    [ProtoContract]
    public struct DailyRewardEventCheckRequest : IToServerWithUser, IPacketData
    {
        /// <summary>
        /// The check request sends only the identity header and does not change state on this side.
        /// </summary>
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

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
                return (int)ClientServerPacketIds.DAILY_REWARD_EVENT_CHECK_REQ;
            }
        }
    }
}
