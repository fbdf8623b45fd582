using System;
using System.Collections.Generic;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToClient
{
	#region 버전체계
	//Packet Protocol
	[ProtoBuf.ProtoContract()]
	public struct VersionCheckResponse : IToClientWithSingleVersionSystem
	{
		#region IPacketData인터페이스
		/// <summary>
		/// VersionCheckResponse has only tags 1 and 2 and no TransactionSerial.
		/// </summary>
		public int packet_id { get { return 3; } }
		#endregion
		/// <summary>
		/// int is already the default underlying type. Writing it keeps the enum the same width as
		/// ResultNumber.
		/// </summary>
		public enum Result : int
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터
			NEED_RELOCATE_GAME_SERVER = 108,		//게임서버가 점검,부하등으로 로그인할수 없다.접속리스트를 다시 요청해야 한다.
			LOGIC_VERSION_NOT_SUPPORT = 102,		//로직 버전이 유효하지 않아 클라이언트를 업데이트 해야 한다.
			CONTENTS_VERSION_NOT_SUPPORT = 103,		//컨텐츠 버전이 유효하지 않아 데이터를 다시 다운로드해야 한다.

			USER_NOT_EXIST = 1004,					//게임서버에서 유저가 존재하지않는다.게임서버로 접속한 경우 토큰이 유효하지 않을때 반환된다.

			ACCOUNT_PERMISSION_EXPIRE = 1022,		//유저가 임시차단 대상이고 유효기간이 아니다.
			USER_BLOCKED = 1010,					//유저가 차단대상이다.
		}

		/// <summary>
		/// ResultNumber is a raw int, so a code this enum does not name still decodes.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		/// <summary>
		/// 서버주소 IP:Port
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
		public string AccessServerAddress;
	}
	
	/// <summary>
	/// AccessServerAddress is tag 3 here but tag 2 in VersionCheckResponse. Tags are per type, so
	/// do not copy one layout into the other.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct AccessInfoResponse : IToClientWithSingleVersionSystem
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 6; } }
		#endregion

		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.
			
			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.

			USER_NOT_EXIST = 1004,					//게임서버에서 유저가 존재하지않는다.게임서버로 접속한 경우 토큰이 유효하지 않을때 반환된다.

			ACCOUNT_PERMISSION_EXPIRE = 1022,		//유저가 임시차단 대상이고 유효기간이 아니다.
			USER_BLOCKED = 1010,					//유저가 차단대상이다.

			LOGIC_VERSION_NOT_SUPPORT = 102,		//로직 버전이 유효하지 않아 클라이언트를 업데이트 해야 한다.
			CONTENTS_VERSION_NOT_SUPPORT = 103,		//컨텐츠 버전이 유효하지 않아 데이터를 다시 다운로드해야 한다.
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		/// <summary>
		/// 유저토큰 
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
		public string UserToken;

		/// <summary>
		/// 서버주소 IP:Port
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public string AccessServerAddress;
	}

	/// <summary>
	/// This response carries an absolute DateTime, not the TimeSpan remaining-time fields used
	/// elsewhere, and it has no TransactionSerial.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct ServerTimeResponse : IToClientPacketData
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 24; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		/// <summary>
		/// 서버현재 
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
		public DateTime ServiceLocalTime;
	}

	#endregion
	//----------------------------------------------------
	#region 유저 계정 및 생성 요청

	/// <summary>
	/// 닉네임및 마을명 중복확인 요청
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct NickAndTownNameCheckResponse : IToClientPacketData
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 23; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.

			INVALID_NICK_NAME = 6700,				//유효하지않은 닉네임이다.
			INVALID_TOWN_NAME = 6701,				//유효하지못한 마을명이다.
			NICK_NAME_ALREADY_EXIST = 1003,			//유저존재, 닉네임이 이미 존재하는 닉네임이다.
			
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		/// <summary>
		/// A missing tag 2 and an explicit false decode to the same value.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
		public bool ExistNickName;

		/// <summary>
		/// 중복검사한 닉네임
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public string NickName;

		/// <summary>
		/// 중복검사한 마을명
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public string TownName;
	}
	
	/// <summary>
	/// 유저 약관동의 
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct AccountAgreeTermsResponse : IToClientPacketData
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 22; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.
			USER_NOT_EXIST = 1004,					//게임서버에서 유저가 존재하지않는다.게임서버로 접속한 경우 토큰이 유효하지 않을때 반환된다.

			USER_BLOCKED = 1010,					//유저가 차단대상이다.
			/// <summary>
			/// The existing comment gives the version as a date. AgreeTermsVersion and
			/// AccountStateResponse.LastAgreeTermsVersion are both ints in that form.
			/// </summary>
			TERMS_ALREADY_AGREEMENT_VERSION = 1011,	//지정한 버전(날짜)를 이미 동의함
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		/// <summary>
		/// 약관동의한 버전(날짜 yyyymmdd)
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
		public int AgreeTermsVersion;
	}


	#endregion
	//----------------------------------------------------
	#region 시스템


	//packet_idx 에러 응답.
	[ProtoBuf.ProtoContract()]
	public struct SystemError : IToClientWithSingleVersionSystem
	{
		#region IPacketData인터페이스
		/// <summary>
		/// The 0 to 499 rule in the summary covers 101 to 107 here. It does not cover 702, 1004,
		/// 1010 or 1022. There is no entry for 0.
		/// </summary>
		public int packet_id { get { return 1; } }
		#endregion
		/// <summary>
		/// 에러계열 0~499는 무조건 네트워크 연결을 끊고 처음부터 다시 로그인하거나 다시 로딩 해야 한다.<br/>
		/// </summary>
		public enum Result : int
		{
			/// <summary>
			/// 유저토큰이 유효하지 않다.
			/// </summary>
			USER_TOKEN_INVALID = 105,
			/// <summary>
			/// 요청된 게임서버가 유효하지 않다.
			/// </summary>
			GAME_SERVER_INVALID = 107,
			/// <summary>
			/// 서버의 점검 기간이다.
			/// </summary>
			SERVER_MAINTENANCE_ENABLE = 101,
			/// <summary>
			/// 로직 버전이 유효하지 않아 클라이언트를 업데이트 해야 한다.
			/// </summary>
			LOGIC_VERSION_NOT_SUPPORT = 102,
			/// <summary>
			/// 컨텐츠 버전이 유효하지 않아 데이터를 다시 다운로드해야 한다.
			/// </summary>
			CONTENTS_VERSION_NOT_SUPPORT = 103,
			/// <summary>
			/// 트랜잭션 시리얼이 유효하지 않을 때 반환
			/// </summary>
			TRANSACTION_SERIAL_INVALID = 106, //트랜잭션 시리얼이 유효하지 않을 때 반환

			/// <summary>
			/// 게임서버에서 유저가 존재하지않는다.게임서버로 접속한 경우 토큰이 유효하지 않을때 반환된다.
			/// </summary>
			USER_NOT_EXIST = 1004,					//게임서버에서 유저가 존재하지않는다.게임서버로 접속한 경우 토큰이 유효하지 않을때 반환된다.					
			/// <summary>
			/// 잘못된 패킷 수신
			/// </summary>
			PACKET_INVALID = 104, //잘못된 패킷 수신


			/// <summary>
			/// 앞선 작업이 처리중이라 재시도 해야한다. 
			/// </summary>
			GAME_SERVER_USER_PROCESSING = 702,

			/// <summary>
			/// 유저가 임시차단 대상이고 유효기간이 아니다.
			/// </summary>
			ACCOUNT_PERMISSION_EXPIRE = 1022,		//유저가 임시차단 대상이고 유효기간이 아니다.
			/// <summary>
			/// 유저가 차단대상이다.
			/// </summary>
			USER_BLOCKED = 1010,	//유저가 차단대상이다.
		}

		/// <summary>
		/// When tags 2 to 4 are absent, ExternType stays 0, and ExternString and ExternBuffer stay
		/// null.
		/// </summary>
		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }
		
		/// <summary>
		/// 시스템 용 별도의 시스템 값.
		/// </summary>
		[ProtoBuf.ProtoMember(2)]
		public int ExternType;

		/// <summary>
		/// 시스템 용 별도의 시스템 값.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public string ExternString;
		/// <summary>
		/// 시스템 용 별도의 시스템 값.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public byte[] ExternBuffer;
	}


	#endregion
	//----------------------------------------------------
	#region [공지]


	[ProtoBuf.ProtoContract()]
	public struct SystemNoticeResponse : IToClientPacketData
	{
		#region IPacketData인터페이스
		/// <summary>
		/// This is a fixed id of 86. The only named results are 0 and 1.
		/// </summary>
		public int packet_id { get { return 86; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,						//■ 일반
			UNKOWN_FAILED = 1,	//메시지가 유효하지 않다.
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// The getter never returns null. An empty list writes no elements, so on decode it looks
		/// the same as an absent field.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public List<SystemNotice> NoticeList
		{
			get
			{
				// Because this is a struct, the created list is kept only in the copy whose getter
				// ran.
				if (m_SystemNotice == null)
					m_SystemNotice = new List<SystemNotice>();
				return m_SystemNotice;
			}
			set
			{
				// Assigning null is allowed. The next read replaces it with an empty list.
				m_SystemNotice = value;
			}
		}

		#region Protobuf_DataMember
		private List<SystemNotice> m_SystemNotice;
		#endregion
		#region none-protobuf member
		#endregion//--------------------------------
	}

	#endregion
	//----------------------------------------------------
	#region 캐시 상점 이벤트 상품관련

	[ProtoBuf.ProtoContract()]
	public struct CashShopEventListResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 78; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,						//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.
			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// The getter never returns null. An empty list and an absent tag 3 decode the same way.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public List<UserCashShopEventProduct> CashShopEventProductList
		{
			get
			{
				// The list created here is stored only in the struct copy this getter ran on.
				if (m_CashShopEventProductList == null)
					m_CashShopEventProductList = new List<UserCashShopEventProduct>();
				return m_CashShopEventProductList;
			}
			set
			{
				m_CashShopEventProductList = value;
			}
		}

		#region Protobuf_DataMember
		private List<UserCashShopEventProduct> m_CashShopEventProductList;
		#endregion
		#region none-protobuf member
		#endregion
	}

	[ProtoBuf.ProtoContract()]
	public struct TreasureEventListResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 81; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,						//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.
			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// The getter never returns null. With no entries, tag 3 is not written at all.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public List<UserTreasureEventState> TreasureEventStateList
		{
			get
			{
				// The list created here is stored only in the struct copy this getter ran on.
				if (m_TreasureEventStateList == null)
					m_TreasureEventStateList = new List<UserTreasureEventState>();
				return m_TreasureEventStateList;
			}
			set
			{
				m_TreasureEventStateList = value;
			}
		}


		#region Protobuf_DataMember
		private List<UserTreasureEventState> m_TreasureEventStateList;
		#endregion
		#region none-protobuf member
		#endregion
	}

	#endregion
	//----------------------------------------------------
	#region 스타팩토리 (별모양건설소)

	#region 스타팩토리 (별모양건설소) - 업그레이드
	[ProtoBuf.ProtoContract()]
	public struct TownHallUpgradeCompleteWithCashResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		/// <summary>
		/// This is a fixed id of 17. It shares TownHallLevel, NextMakeCoinLeftTime,
		/// AddedMapPieceCount and ChangedMapSize with TownHallUpgradeCompleteResponse, but at tags
		/// 3 and 6 to 8 instead of 3 to 6.
		/// </summary>
		public int packet_id { get { return 17; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.
			INVALID_SYNC_STATIC_GAME_DATA = 4001,	//갱신할 정적 게임 데이터가 유효하지 않다.
			INVALID_SYNC_CALCULATE_TIME_PER_CASH = 4002,//현재와 UTC 시간을 구할 수 없다.
			INVALID_SYNC_TIME = 4003,				//유저의 로컬시간과 최대허용차이를 벗어났다.
			TOWN_HALL_NOT_UPGRADING = 5502,			//마을회관이 업그레이드 중이 아닙니다.
			CASH_NOT_ENOUGH = 5100,					//캐시가 충분하지 않아 해당 작업을 처리할 수 없습니다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// 현재 건축물 레벨
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public int TownHallLevel;

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public UserCost UsedCurrency;

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public UserCost ChangedCurrency;

		/// <summary>
		/// 다음 제조이벤트까지 남은시간
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
		public TimeSpan NextMakeCoinLeftTime;

		/// <summary>
		/// 맵조각 소비
		/// </summary>
		[ProtoBuf.ProtoMember(7)]
		public int AddedMapPieceCount;
		
		/// <summary>
		/// 사용된 기존 맵크기와 늘어난 맵 크기를 알려준다.
		/// </summary>
		[ProtoBuf.ProtoMember(8)]
		public UserTileSize ChangedMapSize;
	}


	[ProtoBuf.ProtoContract()]
	public struct TownHallUpgradeStartResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		/// <summary>
		/// This is a fixed id of 18. UpgradeTownHallLeftTime is a duration, not an absolute time.
		/// </summary>
		public int packet_id { get { return 18; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.

			CONDITION_INVALID = 5001,				//필요한 선행조건이 충족되지못함
			TOWN_HALL_ALREADY_UPGRADING = 5500,		//마을회관이 이미 업그레이드 중입니다.
			TOWN_HALL_ALREADY_MAX_LEVEL = 5501,		//마을회관이 이미 최고 레벨입니다.
			CASH_NOT_ENOUGH = 5100,					//캐시가 충분하지 않아 해당 작업을 처리할 수 없습니다.
			COIN_NOT_ENOUGH = 5050,					//코인이 충분하지 않아 해당 작업을 처리할 수 없습니다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
			TOWN_HALL_ECO_INVALID = 5503,			//사용할 수 있는 경제소비 정보를 찾을 수 없습니다.
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// 업그레이드할 건축물 레벨
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public int UpgradeTownHallTargetLevel;

		/// <summary>
		/// 완료되기까지 남은시간
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public TimeSpan UpgradeTownHallLeftTime;
		
		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public UserCost UsedCurrency;

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
		public UserCost ChangedCurrency;
	}

	/// <summary>
	/// This is a fixed id of 19. NextMakeCoinLeftTime is tag 4 here but tag 6 in the cash variant,
	/// so the two layouts cannot share a decoder.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct TownHallUpgradeCompleteResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 19; } }
		#endregion

		public enum Result
		{
			SUCCESS = 0,							// 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			// 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.

			INVALID_SYNC_TIME = 4003,				//유저의 로컬시간과 최대허용차이를 벗어났다.
			TOWN_HALL_NOT_UPGRADING = 5502,			//마을회관이 업그레이드 중이 아닙니다.
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		/// 업그레이드 이후의 건축물 레벨
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public int TownHallLevel;

		/// <summary>
		/// 다음 제조이벤트까지 남은시간
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public TimeSpan NextMakeCoinLeftTime;

		/// <summary>
		/// 추가로 얻게된 맵조각의 갯수
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public int AddedMapPieceCount;
		
		/// <summary>
		/// 사용된 기존 맵크기와 늘어난 맵 크기를 알려준다.
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
		public UserTileSize ChangedMapSize;
	}

	#endregion



	#region 스타팩토리 (별모양건설소) - 코인제조




	/// <summary>
	/// This is a fixed id of 20. The currency gained is on tag 3 under the name AcquareCurrency,
	/// and ChangedCurrency is on tag 4.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct TownHallAcquireCoinResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 20; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.

			INVALID_SYNC_TIME = 4003,				//유저의 로컬시간과 최대허용차이를 벗어났다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
			/// <summary>
			/// 5051 rejects the acquisition when held coin would exceed the allowed limit.
			/// </summary>
			COIN_LIMIT_OVER = 5051,					//소지코인이 허용한도를 초과하여 해당 작업을 처리할 수 없습니다.
			TOWN_HALL_ALREADY_UPGRADING = 5500,		//마을회관이 이미 업그레이드 중입니다.
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public UserCost AcquareCurrency;

		/// <summary>
		/// 자원의 변화될 값, 이 값을 통해 사용한 자원 및 보유중인 자원의 변화를 구할 수 있다.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public UserCost ChangedCurrency;

		/// <summary>
		/// 다음 제조이벤트까지 남은시간
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public TimeSpan NextMakeCoinLeftTime;
	}
	#endregion



	#region 스타팩토리 (별모양건설소) - 보관소 업그레이드

	/// <summary>
	/// This is a fixed id of 25. The capacity before the upgrade is MaxResourceItemCountCapacity
	/// minus IncreaseResourceItemCountCapacity; for example, 120 minus 20 gives 100.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct ResourceInventoryUpgradeResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 25; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.
			CASH_NOT_ENOUGH = 5100,					//캐시가 충분하지 않아 해당 작업을 처리할 수 없습니다.
			COIN_NOT_ENOUGH = 5050,					//코인이 충분하지 않아 해당 작업을 처리할 수 없습니다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public UserCost UsedCurrency;

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public UserCost ChangedCurrency;


		/// <summary>
		/// 변화된 보관함 레벨
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public int ResourceInventoryLevel;

		/// <summary>
		///  현재 보관함의 자원 갯수의 최대허용치
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
		public int MaxResourceItemCountCapacity;

		/// <summary>
		///  이번 업그레이드로인해 증가된 보관함 용량
		/// </summary>
		[ProtoBuf.ProtoMember(7)]
		public int IncreaseResourceItemCountCapacity;
	}
	#endregion

	#region 스타팩토리 (별모양건설소) - 자원판매


	/// <summary>
	/// This is a fixed id of 26. 5551 rejects registering a resource that already has a sale item
	/// registered.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct ResourceItemSellRegistResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 26; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.
			INVALID_SYNC_STATIC_GAME_DATA = 4001,	//갱신할 정적 게임 데이터가 유효하지 않다.
			RESOURCE_ITEM_NOT_ENOUGH = 5554,		//판매하려는 수량이 보유량을 초과하다.
			RESOURCE_ITEM_INVALID_ID = 5553,		//판매하려는 자원의 ID가 유효하지 않습니다.
			RESOURCE_ITEM_EXIST_SELL_ITEM = 5551,	//판매하려는 자원이 이미 판매등록이 된 아이템이 존재합니다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		///  RegistResourceItem / ChangedResourceItem 를 통해 유저의 변경정보를 알려준다. 
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public UserItem RegistResourceItem;

		/// <summary>
		///  RegistResourceItem / ChangedResourceItem 를 통해 유저의 변경정보를 알려준다. 
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public UserItem ChangedResourceItem;

		/// <summary>
		///  판매등록된 아이템
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public UserSellResourceItem SellResourceItem;
	}

	/// <summary>
	/// This is a fixed id of 27. It reports a single ChangedCurrency, unlike the cash variant's
	/// list.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct ResourceItemSellCompleteResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 27; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.

			INVALID_SYNC_TIME = 4003,				//유저의 로컬시간과 최대허용차이를 벗어났다.
			RESOURCE_ITEM_NOT_EXIST_SELL_ITEM = 5552,//WorldID로 지정된 판매아이템이 존재하지 않습니다.
			COIN_LIMIT_OVER = 5051,					//소지코인이 허용한도를 초과하여 해당 작업을 처리할 수 없습니다.
			CASH_LIMIT_OVER = 5101,					//소지코인이 허용한도를 초과하여 해당 작업을 처리할 수 없습니다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		///  AcquireCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다.
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public UserCost AcquireCurrency;

		/// <summary>
		/// 자원의 변화될 값, 이 값을 통해 사용한 자원 및 보유중인 자원의 변화를 구할 수 있다.
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public UserCost ChangedCurrency;
	}

	/// <summary>
	/// This is a fixed id of 28. It has both a spent and a gained UserCost, so the changes come
	/// back as a list on tag 5.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct ResourceItemSellCompleteWithCashResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 28; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.

			INVALID_SYNC_TIME = 4003,				//유저의 로컬시간과 최대허용차이를 벗어났다.
			INVALID_SYNC_CALCULATE_TIME_PER_CASH = 4002,	//현재와 UTC 시간을 구할 수 없다.
			RESOURCE_ITEM_NOT_EXIST_SELL_ITEM = 5552,		//WorldID로 지정된 판매아이템이 존재하지 않습니다.
			COIN_LIMIT_OVER = 5051,					//소지코인이 허용한도를 초과하여 해당 작업을 처리할 수 없습니다.
			CASH_LIMIT_OVER = 5101,					//소지원료가 허용한도를 초과하여 해당 작업을 처리할 수 없습니다.
			INVALID_SYNC_STATIC_GAME_DATA = 4001,	//갱신할 정적 게임 데이터가 유효하지 않다.
			COIN_NOT_ENOUGH = 5050,					//코인이 충분하지 않아 해당 작업을 처리할 수 없습니다.
			CASH_NOT_ENOUGH = 5100,					//캐시가 충분하지 않아 해당 작업을 처리할 수 없습니다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 비용정보를 알려준다. 
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public UserCost UsedCurrency;

		/// <summary>
		///  AcquireCurrency / ChangedCurrency 를 통해 획득하는 정보를 알려준다. 
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public UserCost AcquireCurrency;

		/// <summary>
		/// This field starts as null. The property below never returns null.
		/// </summary>
		private List<UserCost> m_ChangedCurrencyList;
		/// <summary>
		/// 자원의 변화될 값, 이 값을 통해 사용한 자원 및 보유중인 자원의 변화를 구할 수 있다.
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public List<UserCost> ChangedCurrencyList
		{
			get
			{
				// The list created here is kept only in the struct copy whose getter ran. An empty
				// list and an absent tag 5 decode the same way.
				if (m_ChangedCurrencyList == null)
					m_ChangedCurrencyList = new List<UserCost>();
				return m_ChangedCurrencyList;
			}
			set
			{
				m_ChangedCurrencyList = value;
			}
		}
	}

	#endregion

	#region 스타팩토리 (별모양건설소) - 건물 업그레이드


	/// <summary>
	/// This is a fixed id of 29. The BasicFactoryId comment limits it to success, and BasicFactory
	/// at tag 6 belongs with it.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public struct BasicFactoryUpgradeResponse : IToClientWithUser
	{
		#region IPacketData인터페이스
		public int packet_id { get { return 29; } }
		#endregion
		public enum Result
		{
			SUCCESS = 0,							//■ 일반
			UNKOWN_FAILED = 1,						//메시지가 유효하지 않다.

			INVALID_INPUT_PARAMETER = 2,			//■ 파라메터

			STATIC_GAME_DATA_INVALID = 701,			//정적 게임데이터 버전이 일치하지 않는다.
			CONDITION_INVALID = 5001,				//필요한 선행조건이 충족되지못함
			BASIC_FACTORY_INVALID_ID = 5600,			//유효하지않은 건물고유ID
			CASH_NOT_ENOUGH = 5100,					//캐시가 충분하지 않아 해당 작업을 처리할 수 없습니다.
			COIN_NOT_ENOUGH = 5050,					//코인이 충분하지 않아 해당 작업을 처리할 수 없습니다.
			USER_GAME_DATA_MISMATCH = 5200,			//유저의 현 상태와 기대요청된 값이 다르다
		}

		[ProtoBuf.ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoBuf.ProtoMember(2)]
		public long TransactionSerial { get; set; }


		/// <summary>
		///  success시 유효한 건설건물의 id
		/// </summary>
		[ProtoBuf.ProtoMember(3)]
		public int BasicFactoryId;

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(4)]
		public UserCost UsedCurrency;

		/// <summary>
		///  UsedCurrency / ChangedCurrency 를 통해 지불한 자원 및 보유중인 자원의 양을 구할 수 있다. 
		/// </summary>
		[ProtoBuf.ProtoMember(5)]
		public UserCost ChangedCurrency;


		#region Protobuf_DataMember
		/// <summary>
		/// This field has no ProtoMember. It is serialized only through the BasicFactory property.
		/// </summary>
		private UserBasicFactoryData m_BasicFactory;
		#endregion
		#region none-protobuf member
		#endregion
		#region properties


		/// <summary>
		/// 변경된 건발 건물의 DB
		/// </summary>
		[ProtoBuf.ProtoMember(6)]
		public UserBasicFactoryData BasicFactory
		{
			get
			{
				// The getter never returns null. The created instance is kept only in the struct
				// copy this getter ran on, and a null set is replaced on the next read.
				if (m_BasicFactory == null)
					m_BasicFactory = new UserBasicFactoryData();
				return m_BasicFactory;
			}
			set { m_BasicFactory = value; }
		}
		#endregion
	}
	#endregion

	#endregion

}
