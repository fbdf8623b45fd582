/*
 * Describes the request to accept items from a friend, serialized by protobuf-net in tag order 1
 * to 5. Along with the transaction serial, user key and token, it names the friend by key and
 * lists the storage slots meant to hold the reward.
 */
using System.Collections.Generic;
using OwlLibForUnity.Network;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket
{
	namespace ToServer
	{
		[ProtoContract]
		public struct FriendUserAcceptGetItemRequest : IToServerWithUser
		{
            #region IPacketData Members

            public bool IsTransactionable
            {
                get
                {
                    return true;
                }
            }

            public int packet_id {
                get {
                    return 122;
                }
            }

			#endregion

			#region IToServerWithUser Members

			/// <summary>
			/// 트랜잭션 시리얼
			/// </summary>
			[ProtoMember(1)]
			public long TransactionSerial { get; set; }

			/// <summary>
			/// 유저 키
			/// </summary>
			[ProtoMember(2)]
			public long UserKey { get; set; }

			/// <summary>
			/// 유저 토큰
			/// </summary>
			[ProtoMember(3)]
			public string UserToken { get; set; }

			#endregion

            /// <summary>
            /// 친구UID
            /// </summary>
            [ProtoMember(4)]
            public long FriendUserKey;

            private List<UserStorageSlot> acquireRewardStorageSlotList;
            /// <summary>
            /// 획득된 보상을 보관할 보관소 슬롯 목록
            /// </summary>
            [ProtoMember(5)]
            public List<UserStorageSlot> AcquireRewardStorageSlotList
            {
                get 
                {
                    // Returns the stored list, or on first read creates and keeps an empty one, so
                    // callers can add slots directly; assigning null only resets it to a fresh
                    // empty list on the next read.
                    return acquireRewardStorageSlotList ?? (acquireRewardStorageSlotList = new List<UserStorageSlot>());
                }
                set { acquireRewardStorageSlotList = value; }
            }
		}
    }
}
