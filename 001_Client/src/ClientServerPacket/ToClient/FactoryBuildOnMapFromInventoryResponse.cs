using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// 팩토리 인벤토리에서 맵에 설치 요청 결과
	/// </summary>
	[ProtoContract]
	public struct FactoryBuildOnMapFromInventoryResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			// This is a fixed id of 42 and it is not serialized.
			get { return 42; }
		}
		
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }
		
		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }
		

		/// <summary>
		/// 설치에 사용한 팩토리 식별 번호
		/// </summary>
		[ProtoMember(3)]
		public int FactoryId;


		/// <summary>
		/// 설치한 맵 조각 식별 번호 (설치 결과가 성공일 때만 유효함)
		/// </summary>
		[ProtoMember(4)]
		public int MapIndex;

		/// <summary>
		/// 프리팹을 Y 축 기준으로 뒤집었는지 여부
		/// </summary>
		[ProtoMember(5)]
		public bool IsReverse;
	
        /// <summary>
        /// 인벤토리에 설치한 정보에 반영된 팩토리 정보 (삭제를 위한 의도)
        /// </summary>
        [ProtoMember(6)]
        public UserFactoryOnMap FactoryOnMap;

		/// <summary>
		/// 결과 번호
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// FACTORY_ALREADY_EXIST is 5751 even though it is declared after 5752. The numbers,
			/// not the order, are what ResultNumber carries.
			/// </summary>
			SUCCESS = 0,
			
			UNKOWN_FAILED = 1,
			
			INVALID_INPUT_PARAMETER = 2,

			// 관련 정적 게임 데이터 없음
			STATIC_GAME_DATA_INVALID = 701,
			
			// 유저 게임 데이터 처리 실패
			USER_GAME_DATA_MISMATCH = 5200,

			// 잘못된 팩토리 식별 번호임
			FACTORY_INVALID_ID = 5750,

			// 인벤토리에 팩토리가 없음
			FACTORY_NOT_EXIST = 5752,

			// 이미 맵 조각에 팩토리가 존재함
			FACTORY_ALREADY_EXIST = 5751,

			// 잘못된 맵 조각 번호임
			MAP_PIECE_NOT_EXIST = 5650,

			// 이미 맵 조각에 건물 설치되어 있음
			MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,
		}
	}
}
