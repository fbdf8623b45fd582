using OwlLibForUnity.Network;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket
{
	namespace ToServer
	{
		[ProtoContract]
		public struct TreasureHallUpgradeStartRequest : IToServerWithUser
		{
			#region IPacketData Members

			public bool IsTransactionable{
				get{
					return true;
				}
			}

			public int packet_id {
				get {
                    return 143;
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
            /// 현재 ThreasureHall Level
            /// </summary>
            [ProtoMember (4)]
            public int CurrentTreasureHallLevel;

            /// <summary>
            /// 향 후 ThreasureHall Level
            /// </summary>
            [ProtoMember (5)]
            public int TargetTreasureHallLevel;

            /// <summary>
            /// Coin
            /// </summary>
            [ProtoMember (6)]
            public int CurrentCoin;

            /// <summary>
            /// Cash
            /// </summary>
            [ProtoMember (7)]
            public int CurrentCash;

            /// <summary>
            /// 비용 지불 방식에 대한 데이터
            /// </summary>
            [ProtoMember (8)]
            public UserCost UseCurrency;

		}
    }
}
