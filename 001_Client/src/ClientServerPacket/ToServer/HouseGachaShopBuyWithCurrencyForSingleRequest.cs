using OwlLibForUnity.Network;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket
{
	namespace ToServer
	{
		[ProtoContract]
		public struct HouseGachaShopBuyWithCurrencyForSingleRequest : IToServerWithUser
		{
			#region IPacketData Members

			public bool IsTransactionable{
				get{
					return true;
				}
			}

			public int packet_id {
				get {
                    return 149;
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
            /// 하우스에서 Shop 데이터의 Unique ID
            /// </summary>
            [ProtoMember (4)]
            public int HouseGachaShopProductUid;

            /// <summary>
            /// Coin
            /// </summary>
            [ProtoMember (5)]
            public int CurrentCoin;

            /// <summary>
            /// Cash
            /// </summary>
            [ProtoMember (6)]
            public int CurrentCash;

            /// <summary>
            /// 비용 지불 방식에 대한 데이터
            /// </summary>
            [ProtoMember (7)]
            public UserCost UseCost;

		}
    }
}
