/*
 * Defines the request a client sends to use a consumable item, serialized with protobuf-net by the
 * numbered ProtoMember tags. Tags 1 to 3 carry the transaction serial, user key and token that
 * IToServerWithUser requires. Tags 4 and 5 carry the item used and the storage slot meant to hold
 * the reward. Both object properties are filled lazily, so reading them never gives null.
 */
using OwlLibForUnity.Network;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket
{
    namespace ToServer
    {
        [ProtoContract]
        public struct ConsumableItemUseNormalStorageTypeRequest : IToServerWithUser
        {
			#region IPacketData Members

			public bool IsTransactionable{
				get{
					return true;
				}
			}

			public int packet_id {
				get {
                    return 153;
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
            /// This backing field stays null in a default struct until the property is first read
            /// or set; a null set is replaced by a new UserItem on the next read.
            /// </summary>
            private UserItem currentConsumableItem;
            /// <summary>
            /// 사용한 소비템
            /// </summary>
            [ProtoMember (4)]
            public UserItem CurrentConsumableItem {
                get { return currentConsumableItem ?? (currentConsumableItem = new UserItem()); }
                set { currentConsumableItem = value; }
            }

            private UserStorageSlotPosition acquireRewardStorageSlot;
            /// <summary>
            /// 획득된 보상을 보관할 보관소 슬롯 목록
            /// </summary>
            [ProtoMember(5)]
            public UserStorageSlotPosition AcquireRewardStorageSlot
            {
                get { return acquireRewardStorageSlot ?? (acquireRewardStorageSlot = new UserStorageSlotPosition()); }
                set { acquireRewardStorageSlot = value; }
            }
        }
    }
}
