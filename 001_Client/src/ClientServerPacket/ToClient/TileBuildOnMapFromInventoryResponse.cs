using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// 타일 인벤토리에서 맵에 설치 요청 결과
	/// </summary>
	[ProtoContract]
	public struct TileBuildOnMapFromInventoryResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			get { return 44; }
		}
		
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }
		
		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }
		

 	    /// <summary>
 	    /// This field starts as null. The getter uses ?? on it, so UserItem is a reference type,
 	    /// and the property below never returns null.
 	    /// </summary>
 	    private UserItem m_UsedTileItem;
        /// <summary>
        /// 설치에 사용한 타일 아이템
        /// </summary>
        [ProtoMember(3)]
        public UserItem UsedTileItem {
			get {
				// The getter writes into the struct itself, so the new UserItem stays only with
				// the copy whose getter ran. Reading through another copy creates a separate empty
				// item.
				return m_UsedTileItem ?? (m_UsedTileItem = new UserItem());
			}
			set {
				// Assigning null is allowed. The next read replaces it with a fresh empty
				// UserItem.
				m_UsedTileItem = value;
			}
		}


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

 	    private UserItem m_ChangedUsedTileItem;
        /// <summary>
        /// 변경된 사용된 타일 정보
        /// </summary>
        [ProtoMember(6)]
        public UserItem ChangedUsedTileItem {
			get {
				return m_ChangedUsedTileItem ?? (m_ChangedUsedTileItem = new UserItem());
			}
			set {
				m_ChangedUsedTileItem = value;
			}
		}


  	    
 	    /// <summary>
 	    /// Going by their summaries, the Acquired pair (tags 7 and 8) describes the tile taken back
 	    /// off the map piece. The Used pair (tags 3 and 6) describes the tile placed from
 	    /// inventory.
 	    /// </summary>
 	    private UserItem m_AcquiredTileItem;
		/// <summary>
		/// 철회한 타일 정보
		/// </summary>
		[ProtoMember(7)]
		public UserItem AcquiredTileItem {
			get {
				return m_AcquiredTileItem ?? (m_AcquiredTileItem = new UserItem());
			}
			set {
				m_AcquiredTileItem = value;
			}
		}
	   
 	    private UserItem m_ChangedAcquiredTileItem;
		/// <summary>
		/// 변경된 타일 정보
		/// </summary>
		[ProtoMember(8)]
		public UserItem ChangedAcquiredTileItem {
			get {
				return m_ChangedAcquiredTileItem ?? (m_ChangedAcquiredTileItem = new UserItem());
			}
			set {
				m_ChangedAcquiredTileItem = value;
			}
		}
	
		
		/// <summary>
		/// 결과 번호
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// 5652 and 5653 both appear here next to 5651, so a placement can fail on an empty
			/// piece as well as on an occupied one.
			/// </summary>
			SUCCESS = 0,
			
			UNKOWN_FAILED = 1,
			
			INVALID_INPUT_PARAMETER = 2,

			// 관련 정적 게임 데이터 없음
			STATIC_GAME_DATA_INVALID = 701,
			
			// 유저 게임 데이터 처리 실패
			USER_GAME_DATA_MISMATCH = 5200,

			// 타일 부족
			TILE_NOT_ENOUGH = 5702,
			
			// 잘못된 맵 조각 번호임
			MAP_PIECE_NOT_EXIST = 5650,

			// 이미 맵 조각에 건물 설치되어 있음
			MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,

			// 맵 조각에 건물 설치되어 있지 않음
			MAP_PIECE_BUILDING_NOT_EXIST = 5652,

			// 타일 방향이 맞지 않음
			MAP_PIECE_BUILDING_MISMATCH = 5653,
			
			// 인벤토리에 타일이 없음
			SLOT_NOT_ENOUGH = 5300,
			
			// 잘못된 장식물 식별 번호임
			ECO_INVALID_ID = 6150,
		}
	}
}
