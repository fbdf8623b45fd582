using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// 팩토리 상점에서 맵에 설치 요청 결과
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildOnMapFromShopResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			// This is a fixed id of 37 and it is not serialized.
			get { return 37; }
		}
		
		/// <summary>
		/// ResultNumber is a raw int, so a code outside Result still decodes.
		/// </summary>
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }
		
		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }
		

		/// <summary>
		/// 팩토리 식별 번호
		/// </summary>
		[ProtoMember(3)]
		public int FactoryId;

        /// <summary>
        /// 사용한 비용 아이템
        /// </summary>
        [ProtoMember(4)]
        public UserCost UsedCurrency;

        /// <summary>
        /// 변경된 비용 아이템
        /// </summary>
        [ProtoMember(5)]
        public UserCost ChangedCurrency;


		/// <summary>
		/// 맵 조각 식별 번호 (설치 결과가 성공일 때만 유효함)
		/// </summary>
		[ProtoMember(6)]
		public int MapIndex;

		/// <summary>
		/// 프리팹을 Y 축 기준으로 뒤집었는지 여부
		/// </summary>
		[ProtoMember(7)]
		public bool IsReverse;

		/// <summary>
		/// MapIndex 에서 설치된 팩토리 정보
		/// </summary>
		[ProtoMember(8)]
		public UserFactoryOnMap FactoryOnMap;

	
		/// <summary>
		/// 결과 번호
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// This list adds cost codes 5050 and 5100 and store codes 5001 and 5002 to the
			/// inventory variant's map codes. This path spends currency.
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
			
			// 조건이 잘못 되었음
			CONDITION_INVALID = 5001,
			
			// 이미 맵 조각에 팩토리가 존재함
			FACTORY_ALREADY_EXIST = 5751,

			// 잘못된 맵 조각 번호임
			MAP_PIECE_NOT_EXIST = 5650,

			// 이미 맵 조각에 건물 설치되어 있음
			MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,

			// 상점에서 인앱 구매 상품이 아니라서 구매 불가능함
			CAN_NOT_BUY_FROM_STORE = 5002,
		}
	}
}
