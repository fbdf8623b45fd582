/*
 * Defines six protobuf request structs for the local-friend features. The hope (favor) group
 * covers sending once a day, listing who can receive it, and accepting or refusing. The nomination
 * group covers nominating a resident once a day, checking, and collecting the nomination reward.
 * Each struct starts with the same header at tags 1–3 (transaction serial, user key, token) and
 * adds its own fields from tag 4 upward. packet_id selects the server handler enum, and only the
 * nomination request reports IsTransactionable as true.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>
    /// [요청] 지역친구 : 1일 1회 호감도를 보낼 수 있는 유저
    /// </summary>
    [ProtoContract]
    public struct FriendUserHopeRequest : IToServerWithUser, IPacketData
    {
        /// <summary>
        /// Tags 1–3 use the same layout in every request here. Keep them identical so the header
        /// decodes the same way across packet types.
        /// </summary>
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// The target user's key. Unlike most payload members in these files, it is an
        /// auto-property, but protobuf treats both forms alike.
        /// </summary>
        [ProtoMember(4)]
        public Int64 HopeUserKey { get; set; }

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
                return (int)ClientServerPacketIds.FRIEND_USER_HOPE_REQ;
			}
		}
    }

    /// <summary>
    /// [요청] 지역친구 : 1일 1회 호감도를 보낼 수 있는 유저 목록
    /// </summary>
    [ProtoContract]
    public struct FriendUserHopeListViewRequest : IToServerWithUser, IPacketData
    {
        /// <summary>
        /// The list request carries only the identity header, so the server must work out the
        /// candidates from the user alone.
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
                return (int)ClientServerPacketIds.FRIEND_USER_HOPE_LIST_VIEW_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 지역친구 : 호감도 수락/거부
    /// </summary>
    [ProtoContract]
    public struct FriendUserHopeConfirmRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// HopeKey picks the pending hope entry and HopeUserKey names its sender. Both go at tags 4
        /// and 5 next to the decision flag.
        /// </summary>
        [ProtoMember(4)]
        public Int64 HopeKey;

        [ProtoMember(5)]
        public Int64 HopeUserKey;

        /// <summary>
        /// By the summary, true means accept and false means refuse. A default-constructed struct
        /// therefore sends a refusal.
        /// </summary>
        [ProtoMember(6)]
        public bool IsConfirm;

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
                return (int)ClientServerPacketIds.FRIEND_USER_HOPE_CONFIRM_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 지역친구 : 이 주민을 추천하기 1일 1회
    /// </summary>
    [ProtoContract]
    public struct FriendUserNominationRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// This is the only request in this file whose IsTransactionable returns true.
        /// </summary>
        [ProtoMember(4)]
        public Int64 NominationKey;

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
                return (int)ClientServerPacketIds.FRIEND_USER_NOMINATION_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 지역친구 : 추천 아이템 수령 확인
    /// </summary>
    [ProtoContract]
    public struct FriendUserNominationCheckRequest : IToServerWithUser, IPacketData
    {
        /// <summary>
        /// The check request sends only the identity header.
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
                return (int)ClientServerPacketIds.FRIEND_USER_NOMINATION_CHECK_REQ;
            }
        }
    }

    /// <summary>
    /// [요청] 지역친구 : 추천 아이템 수령
    /// </summary>
    [ProtoContract]
    public struct FriendUserNominationGetItemRequest : IToServerWithUser, IPacketData
    {
        [ProtoMember(1)]
        public Int64 TransactionSerial { get; set; }

        [ProtoMember(2)]
        public Int64 UserKey { get; set; }

        [ProtoMember(3)]
        public String UserToken { get; set; }

        /// <summary>
        /// The reward is named by both a key and an id, at tags 4 and 5. The acquired slots follow
        /// at tag 6.
        /// </summary>
        [ProtoMember(4)]
        public Int64 NominationRewardKey;

        [ProtoMember(5)]
        public Int64 NominationRewardId;

        /// <summary>
        /// This is the backing field for the lazily created slot list below. It is null until the
        /// getter or setter first touches it.
        /// </summary>
        private List<UserStorageSlot> acquireRewardStorageSlotList;

        [ProtoMember(6)]
        public List<UserStorageSlot> AcquireRewardStorageSlotList
        {
            get
            {
                // Creating the list on first read means callers can add to it without a null
                // check. Since this is a struct, the list exists only in the copy that made the
                // call.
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
                return false;
            }
        }

        public int packet_id
        {
            get
            {
                return (int)ClientServerPacketIds.FRIEND_USER_NOMINATION_GET_ITEM_REQ;
            }
        }
    }

}
