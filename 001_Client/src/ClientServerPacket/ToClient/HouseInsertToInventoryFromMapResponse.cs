using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// 하우스 맵에서 인벤토리로 철회 요청 결과
	/// </summary>
	[ProtoContract]
	public struct HouseInsertToInventoryFromMapResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			// This is a fixed id of 45 and it is not serialized.
			get { return 45; }
		}
		
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }
		
		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }
		

		/// <summary>
		/// 철회 대상인 맵 조각의 하우스 아이템 식별 번호
		/// </summary>
		[ProtoMember(3)]
		public int HouseId;

		/// <summary>
		/// 철회한 맵 조각 식별 번호
		/// </summary>
		[ProtoMember(4)]
		public int MapIndex;

		/// <summary>
		/// 철회된 맵 조각에서 배치되었던 하우스 인벤토리 정보
		/// </summary>
		[ProtoMember(5)]
		public UserHouseOnInventory HouseOnInventory;

	
		/// <summary>
		/// 결과 번호
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// 5652 means the piece holds nothing to withdraw. BUILD_NOT_COMPLETE is the last entry
			/// and has no trailing comma, so an entry added after it needs one.
			/// </summary>
			SUCCESS = 0,
			
			UNKOWN_FAILED = 1,
			
			INVALID_INPUT_PARAMETER = 2,

			// 관련 정적 게임 데이터 없음
			STATIC_GAME_DATA_INVALID = 701,
			
			// 유저 게임 데이터 처리 실패
			USER_GAME_DATA_MISMATCH = 5200,

			// 잘못된 맵 조각 번호임
			MAP_PIECE_NOT_EXIST = 5650,

			// 맵 조각에 건물 설치되어 있지 않음
			MAP_PIECE_BUILDING_NOT_EXIST = 5652,

			// 타일 방향이 맞지 않음
			MAP_PIECE_BUILDING_MISMATCH = 5653,

			// 잘못된 하우스 식별 번호임
			HOUSE_INVALID_ID = 5800,

			// 인벤토리에 하우스가 없음
			HOUSE_NOT_EXIST = 5803,
			
			// 건설 완료가 안됨
			BUILD_NOT_COMPLETE = 5350
		}
	}
}
