using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
    /// <summary>
    /// 타일 구매하여 활성화 하기 요청 결과
    /// </summary>
    [ProtoContract]
	public struct TileUnlockResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			// Constant for this packet type and carries no ProtoMember, so it is never written to
			// the stream.
			get { return 35; }
		}
		
		/// <summary>
		/// Holds a Result value as a plain int. Protobuf matches fields by tag number, so changing
		/// tags 1 to 5 breaks compatibility with the peer.
		/// </summary>
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }
		
		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }
		

        /// <summary>
        /// 사용한 비용 아이템
        /// </summary>
        [ProtoMember(3)]
        public UserCost UsedCurrency;

        /// <summary>
        /// 변경된 비용 아이템
        /// </summary>
        [ProtoMember(4)]
        public UserCost ChangedCurrency;

        /// <summary>
        /// 추가된 타일 세트 식별 번호
        /// </summary>
        [ProtoMember(5)]
        public int UnlockedTileSetId;



		/// <summary>
		/// 결과 번호
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// Only the numeric values travel, so renumbering a member breaks the peer; declaration
			/// order does not matter.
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
			
			// 이미 사용자의 요청을 반영함
			UNLOCK_ALREADY_APPLY = 5250,
			
			// 이미 타일 잠금이 해제됨
			UNLOCK_ALREADY_VALID_CONDITION = 5251,

			// 선택한 타일 세트가 존재하지 않음
			TILE_SET_INVALID_ID = 5703
		}
	}
}
