using System;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;
using ProtoBuf;
using VELROVIK.ClientServerPacket.ToClient;

namespace VELROVIK.ClientServerPacket.ToClient
{
	/// <summary>
	/// 기초 팩토리에서 생성된 자원 아이템 획득 결과 (서버에서 한 번에 하나씩 반환한다)
	/// </summary>
	[ProtoContract]
	public struct BasicFactoryAcquireItemResponse : IToClientWithUser
	{
		/// <summary>
		/// 패킷 식별 번호
		/// </summary>
		public int packet_id
		{
			// packet_id has no backing field and no ProtoMember, so it is never written to the
			// wire. The type itself fixes the value, which is 30 here.
			get { return 30; }
		}

		/// <summary>
		/// ResultNumber is a raw int rather than Result, so a number the enum does not name still
		/// decodes.
		/// </summary>
		[ProtoMember(1)]
		public int ResultNumber{ get; set; }

		[ProtoMember(2)]
		public Int64 TransactionSerial{ get; set; }
		

		/// <summary>
		/// 기초 팩토리 식별 번호
		/// </summary>
		[ProtoMember(3)]
		public int BasicFactoryId;

		/// <summary>
		/// 획득한 자원 아이템
		/// </summary>
		[ProtoMember(4)]
		public UserItem AcquiredResourceItem;

		/// <summary>
		/// 변경된 자원 아이템
		/// </summary>
		[ProtoMember(5)]
		public UserItem ChangedResourceItem;

		/// <summary>
		/// 창고내에 저장된 자원 아이템 (아직 수령하지 않은 것)
		/// </summary>
		[ProtoMember(6)]
		public int LeftStoredResourceItemCount;

        /// <summary>
        /// 다음 생성 예정 시간
        /// </summary>
        [ProtoMember(7)]
        public TimeSpan CurrentMakeItemLeftTime;


        /// <summary>
        /// 결과 번호
        /// </summary>
        public enum Result
		{
			/// <summary>
			/// Codes keep one number across responses. INVALID_SYNC_TIME is 4003 here and in the
			/// town hall responses.
			/// </summary>
			SUCCESS = 0,
			
			UNKOWN_FAILED = 1,
			
			INVALID_INPUT_PARAMETER = 2,

			// 관련 정적 게임 데이터 없음
			STATIC_GAME_DATA_INVALID = 701,
			
			// 유저 게임 데이터 처리 실패
			USER_GAME_DATA_MISMATCH = 5200,
			
			// 자원 인벤토리 최대 용량
			RESOURCE_INVENTORY_MAX_CAPACITY = 5550,

			// 잘못된 자원 아이템 식별 번호임
			RESOURCE_ITEM_INVALID_ID = 5553,
			
			// 잘못된 팩토리 식별 번호임
			BASIC_FACTORY_INVALID_ID = 5600,

			// 선택한 팩토리가 구매되지 않음 (works: 아님. not enable)
			BASIC_FACTORY_NOT_ENABLE = 5601,

			// 싱크 시간 정보가 잘못 됨
			INVALID_SYNC_TIME = 4003,
		}
	}
}
