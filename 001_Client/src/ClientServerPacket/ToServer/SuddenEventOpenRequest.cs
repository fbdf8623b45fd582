/*
 * Builds the request to open an event, identified by an int id in tag 4, with the serial, user key
 * and token in tags 1 to 3. Tag 5 carries a list of storage slot groups used for condition checks.
 * Its getter creates an empty list on first read, so reading it never gives null.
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
        public struct SuddenEventOpenRequest : IToServerWithUser
		{
			#region IPacketData Members

			public bool IsTransactionable{
				get{
					return true;
				}
			}

			public int packet_id {
				get {
                    return 132;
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
            /// 오픈할 이벤트 ID
            /// </summary>
            [ProtoMember (4)]
            public int EventOpenId;

            private List<UserStorageSlotGroup<UserStorageSlot>> conditionStorageSlotGroupList ;
            /// <summary>
            /// 조건 체크용 보관소의 그룹 목록
            /// </summary>
            [ProtoMember(5)]
            public List<UserStorageSlotGroup<UserStorageSlot>> ConditionStorageSlotGroupList {
                // The new list is stored in the field, so later reads and additions on the same
                // instance see that same list.
                get { return conditionStorageSlotGroupList ?? (conditionStorageSlotGroupList = new List<UserStorageSlotGroup<UserStorageSlot>>()); }
                set { conditionStorageSlotGroupList = value; }
            }

		}
    }
}
