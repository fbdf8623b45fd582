/*
 * Carries a check request about a friend, with packet id 137, the serial, user key and token in
 * tags 1 to 3, and the friend's key in tag 4. Apart from the token it holds no reference-typed
 * fields, so a default instance holds zeros and a null token.
 */
using OwlLibForUnity.Network;
using ProtoBuf;

namespace VELROVIK.ClientServerPacket
{
	namespace ToServer
	{
		[ProtoContract]
		public struct FriendUserMandGiveHelpCheckRequest : IToServerWithUser
		{			
            #region IPacketData Members

            public bool IsTransactionable
            {
                get
                {
                    // Returns false, where the other requests here return true.
                    return false;
                }
            }

            public int packet_id
            {
                get
                {
                    return 137;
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
		}
    }
}
