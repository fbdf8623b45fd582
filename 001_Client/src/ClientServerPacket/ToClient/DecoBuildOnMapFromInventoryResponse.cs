using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// 데코 인벤토리에서 맵에 설치 요청 결과
	/// </summary>
	[ProtoContract]
	public struct DecoBuildOnMapFromInventoryResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			// This is a fixed id of 43 and it is not serialized.
			get { return 43; }
		}
		
		/// <summary>
		/// ResultNumber is an int, so a code that Result does not name still decodes.
		/// </summary>
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }
		
		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }
		

        /// <summary>
        /// 설치에 사용한 데코 (장식물) 아이템
        /// </summary>
        [ProtoMember(3)]
        public UserItem UsedDecoItem;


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
        /// 변경된 장식물 정보
        /// </summary>
        [ProtoMember(6)]
        public UserItem ChangedDecoItem;
	
		/// <summary>
		/// 결과 번호
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// 5650 and 5651 carry the same map piece meaning in every build-on-map response here.
			/// One handler can cover them all.
			/// </summary>
			SUCCESS = 0,
			
			UNKOWN_FAILED = 1,
			
			INVALID_INPUT_PARAMETER = 2,

			// 관련 정적 게임 데이터 없음
			STATIC_GAME_DATA_INVALID = 701,
			
			// 유저 게임 데이터 처리 실패
			USER_GAME_DATA_MISMATCH = 5200,

			// 데코 (타일 위치에 놓은 조각) 부족
			DECO_NOT_ENOUGH = 5656,
			
			// 잘못된 맵 조각 번호임
			MAP_PIECE_NOT_EXIST = 5650,

			// 이미 맵 조각에 건물 설치되어 있음
			MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,
			
			// 잘못된 장식물 식별 번호임
			ECO_INVALID_ID = 6150,
		}
	}
}
