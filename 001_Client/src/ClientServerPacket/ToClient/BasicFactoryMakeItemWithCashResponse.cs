using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// 기초 팩토리에서 캐시를 사용하여 자원 생성 요청 결과
	/// </summary>
	[ProtoContract]
	public struct BasicFactoryMakeItemWithCashResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			// This is a fixed id of 31 and it is not serialized. No other response type shown here
			// returns 31.
			get { return 31; }
		}
		
		/// <summary>
		/// Compare this against (int)Result.SUCCESS. The field is not typed as the enum, so unnamed
		/// values can arrive.
		/// </summary>
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }
		
		/// <summary>
		/// Tags 1 to 8 define the wire layout. A new field needs an unused tag; reusing or
		/// renumbering a tag breaks decoding.
		/// </summary>
		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }

		/// <summary>
		/// 기초 팩토리 식별 번호
		/// </summary>
		[ProtoMember(3)]
		public int BasicFactoryId;

		/// <summary>
		/// 입력한 자원 아이템 식별 번호
		/// </summary>
		[ProtoMember(4)]
		public int ResourceItemId;

		/// <summary>
		/// 생성한 자원 아이템 갯수
		/// </summary>
		[ProtoMember(5)]
		public int MakedResourceItemCount;

		/// <summary>
		/// 창고내에 저장된 자원 아이템 갯수 (아직 수령하지 않은 것)
		/// </summary>
		[ProtoMember(6)]
		public int LeftStoredResourceItemCount;

		/// <summary>
		/// 사용한 비용 아이템
		/// </summary>
		[ProtoMember(7)]
		public UserCost UsedCurrency;

		/// <summary>
		/// 변경된 비용 아이템
		/// </summary>
		[ProtoMember(8)]
		public UserCost ChangedCurrency;


        /// <summary>
        /// 결과 번호
        /// </summary>
        public enum Result
		{
			/// <summary>
			/// The entries are not in numeric order. Only the assigned numbers matter, so
			/// reordering entries is harmless but changing a number is not.
			/// </summary>
			SUCCESS = 0,
			
			UNKOWN_FAILED = 1,
			
			INVALID_INPUT_PARAMETER = 2,

			// 관련 정적 게임 데이터 없음
			STATIC_GAME_DATA_INVALID = 701,
			
			// 유저 게임 데이터 처리 실패
			USER_GAME_DATA_MISMATCH = 5200,
			
			// 캐시 부족
			CASH_NOT_ENOUGH = 5100,
			
			// 코인 부족
			COIN_NOT_ENOUGH = 5050,

			// 싱크 시간에 의한 시간당 캐시의 비용이 잘못 됨
			INVALID_SYNC_CALCULATE_TIME_PER_CASH = 4002,

			// 싱크 시간에 의하여 계산 된 정적 게임 데이터가 잘못 됨
			INVALID_SYNC_STATIC_GAME_DATA = 4001,

			// 잘못된 팩토리 식별 번호임
			BASIC_FACTORY_INVALID_ID = 5600,

			// 선택한 팩토리가 구매되지 않음 (works: 아님. not enable)
			BASIC_FACTORY_NOT_ENABLE = 5601,
		}
	}
}
