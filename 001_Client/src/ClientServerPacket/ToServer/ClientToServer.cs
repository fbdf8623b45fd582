using System;
using ProtoBuf;
using OwlLibForUnity;
using OwlLibForUnity.Network;

namespace VELROVIK
{
    namespace ClientServerPacket
    {
        namespace ToServer
        {
            /// <summary>
            /// 스키마 : 경험치+ 획득 타입 
            /// 클라이언트는 접수요청을하고 인벤토리에서 아이템을 제거한다. 유저의 경험치를 증가시킨다.
            /// </summary>
            [ProtoContract()]
            public struct ConsumableItemUseHouseExpTypeRequest : IToServerWithUser
            {
                /// <summary>
                /// The private fields only back the properties below. The ProtoMember attributes
                /// sit on the properties, so tags 1 to 3 are laid out exactly as in the
                /// auto-property requests.
                /// </summary>
                private Int64 transactionSerial;
                private Int64 userKey;
                private String userToken;
                /// <summary>
                /// HouseId is a plain public field, yet it is tag 6. protobuf-net matches members
                /// by tag number, not declaration order. Moving this line changes nothing on the
                /// wire, but changing the number breaks decoding on the other side.
                /// </summary>
                [ProtoMember(6)]public Int32 HouseId;
                private VELROVIK.ShareDataFormat.UserStorageSlotPosition houseStorageSlotPosition;
                private VELROVIK.ShareDataFormat.UserItem currentConsumableItem;
                /// <summary>
                /// Tags 1 to 3 (TransactionSerial, UserKey, UserToken) are shared by every
                /// IToServerWithUser request in this file. Keep them at the same numbers so this
                /// shared header decodes the same way in every packet.
                /// </summary>
                [ProtoMember(1)]public Int64 TransactionSerial { get{ return transactionSerial ;} set{ transactionSerial = value;} }
                [ProtoMember(2)]public Int64 UserKey { get{ return userKey ;} set{ userKey = value;} }
                [ProtoMember(3)]public String UserToken { get{ return userToken ;} set{ userToken = value;} }
                /// <summary>
                /// The getter never returns null. On the first read it stores a new UserItem in
                /// this copy of the struct and returns it. protobuf-net reads members through their
                /// getters when serializing, so tag 4 goes out as an empty message even if the
                /// caller never set it. Because this is a struct, a read on a temporary copy fills
                /// only that copy.
                /// </summary>
                [ProtoMember(4)]public VELROVIK.ShareDataFormat.UserItem CurrentConsumableItem { get{ return currentConsumableItem ?? (currentConsumableItem = new VELROVIK.ShareDataFormat.UserItem()); } set { currentConsumableItem = value;} }
                /// <summary>
                /// HouseStorageSlotPosition uses the same lazy creation as CurrentConsumableItem.
                /// It is never null once read, so tag 5 is sent even when it was left unset.
                /// </summary>
                [ProtoMember(5)]public VELROVIK.ShareDataFormat.UserStorageSlotPosition HouseStorageSlotPosition { get{ return houseStorageSlotPosition ?? (houseStorageSlotPosition = new VELROVIK.ShareDataFormat.UserStorageSlotPosition()); } set { houseStorageSlotPosition = value;} }

                /// <summary>
                /// Neither IsTransactionable nor packet_id carries a ProtoMember, so neither is
                /// serialized. Both are fixed per type through the interface. This request, its
                /// character variant and FriendUserMyFriendRequest return true; every other request
                /// here returns false.
                /// </summary>
                public bool IsTransactionable { get { return true; } }
                /// <summary>
                /// Each packet_id is unique within this file: 2, 7-16, 40, 66, 67, 77, 80, 85,
                /// 125-130, 134, 139, 142, 146-148 and 154-158. A new request needs a number
                /// outside this set, and an existing number cannot change on one side alone.
                /// </summary>
                public Int32 packet_id { get { return 154; } }
            }
            /// <summary>
            /// 스키마 : 경험치+ 획득 타입 
            /// 클라이언트는 접수요청을하고 인벤토리에서 아이템을 제거한다. 유저의 경험치를 증가시킨다.
            /// </summary>
            [ProtoContract()]
            public struct ConsumableItemUseCharacterExpTypeRequest : IToServerWithUser
            {
                /// <summary>
                /// The layout matches the house variant without HouseId and
                /// HouseStorageSlotPosition. Tag 4 still carries the consumed item, and tags 5 and
                /// 6 are simply absent.
                /// </summary>
                private Int64 transactionSerial;
                private Int64 userKey;
                private String userToken;
                private VELROVIK.ShareDataFormat.UserItem currentConsumableItem;
                [ProtoMember(1)]public Int64 TransactionSerial { get{ return transactionSerial ;} set{ transactionSerial = value;} }
                [ProtoMember(2)]public Int64 UserKey { get{ return userKey ;} set{ userKey = value;} }
                [ProtoMember(3)]public String UserToken { get{ return userToken ;} set{ userToken = value;} }
                /// <summary>
                /// This has the same lazy getter as the house variant. A default instance still
                /// writes an empty UserItem at tag 4.
                /// </summary>
                [ProtoMember(4)]public VELROVIK.ShareDataFormat.UserItem CurrentConsumableItem { get{ return currentConsumableItem ?? (currentConsumableItem = new VELROVIK.ShareDataFormat.UserItem()); } set { currentConsumableItem = value;} }

                public bool IsTransactionable { get { return true; } }
                public Int32 packet_id { get { return 155; } }
            }
            /// <summary>
            /// 스키마 : 계정 강제 삭제 
            /// 클라이언트는 서버에 계정의 강제 삭제를 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct DeleteAccountRequest : IToServerWithUser
            {
                /// <summary>
                /// Requests that carry only the three header fields are byte-for-byte identical on
                /// the wire. Only packet_id tells them apart.
                /// </summary>
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 156; } }
            }
            /// <summary>
            /// 스키마 : 유저의 방문 종류 체크 
            /// 클라이언트는 접근 서버에 자신의 게임을 방문하였는지를 서버에 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserVisitCountRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 157; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 기본정보 가져오기 V2
            /// 클라이언트는 접근 서버에 유저의 게임 기본정보 요청을 한다.
            /// 접근 서버에서 이계정에 유저의 게임 데이터가 없으면 기본 게임데이터로 설정한다.
            /// 접근서버에서 공장 업데이트 진행한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataBasicRequestV2 : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 7; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 공장 정보 가져오기 
            /// 클라이언트는 접근 서버에 맵에 놓여진 공장을 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataFactoryOnMapRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 8; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 공장 정보 가져오기 인벤토리
            /// 클라이언트는 접근 서버에 인벤토리에 놓여진 공장을 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataFactoryOnInventoryRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 9; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 집 정보 가져오기 
            /// 클라이언트는 접근 서버에 맵에 놓여진 집 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataHouseOnMapRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 10; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 집 정보 가져오기 인벤토리
            /// 클라이언트는 접근 서버에 인벤토리에 놓여진 집  요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataHouseOnInventoryRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 11; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 데코 정보 가져오기 인벤토리
            /// 클라이언트는 접근 서버에 인벤토리에 놓여진 데코傑 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataDecoOnInventoryRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 12; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 타일 정보 가져오기 인벤토리
            /// 클라이언트는 접근 서버에 인벤토리에 놓여진 타일 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataTileOnInventoryRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 13; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 맵조각 정보 가져오기 맵 챕터
            /// 클라이언트는 접근 서버에 해당 챕터의 조각 요청
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataMapPieceRequest : IToServerWithUser
            {
                private Int64 transactionSerial;
                private Int64 userKey;
                private String userToken;
                /// <summary>
                /// PageIndex is an Int32 at tag 4. protobuf-net leaves a zero value off the wire by
                /// default, and the reader's field is 0 anyway, so page 0 arrives as 0.
                /// </summary>
                [ProtoMember(4)]public Int32 PageIndex;
                [ProtoMember(1)]public Int64 TransactionSerial { get{ return transactionSerial ;} set{ transactionSerial = value;} }
                [ProtoMember(2)]public Int64 UserKey { get{ return userKey ;} set{ userKey = value;} }
                [ProtoMember(3)]public String UserToken { get{ return userToken ;} set{ userToken = value;} }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 14; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 공장 기본 정보 가져오기 
            /// 클라이언트는 접근 서버에 유저의 기초 게임 공장 정보를 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataBasicFactoryRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 15; } }
            }
            /// <summary>
            /// 스키마 : 유저의 게임 자원 인벤토리 정보 가져오기 
            /// 클라이언트는 접근 서버에 유저의 자원 인벤토리 정보를 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataResourceInventoryRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 16; } }
            }
            /// <summary>
            /// 스키마 : 유저의 음식 도감 획득 요청 
            /// 클라이언트는 접근 서버에 유저의 도감 획득정보를 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataShopUnlockBookRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 40; } }
            }
            /// <summary>
            /// 스키마 : 유저의 진행 일반퀘스트 요청 
            /// 클라이언트는 접근 서버에 유저의 진행 일반퀘스트 요청
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataNormalQuestRunningListRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 66; } }
            }
            /// <summary>
            /// 스키마 : 유저의 완료 일반퀘스트 요청 
            /// 클라이언트는 접근 서버에 유저의 완료 일반퀘스트 요청
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataNormalQuestCompleteListRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 67; } }
            }
            /// <summary>
            /// 스키마 : 유저의 캐쉬샵 구매 기록 요청 
            /// 클라이언트는 접근 서버에 유저의 캐쉬샵 구매 이력을 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataCashShopBuyRecordListRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 77; } }
            }
            /// <summary>
            /// 스키마 : 유저의 진행 보물퀘스트  요청 
            /// 클라이언트는 접근 서버에 유저의 진행 일반퀘스트 요청
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataTreasureRunningListRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 80; } }
            }
            /// <summary>
            /// 스키마 :  기록실 정보 요청
            /// 클라이언트는 접근 서버에 유저의 수집 도감의 기록을 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataCollectBookRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 85; } }
            }
            /// <summary>
            /// 스키마 :  구역정보 요청
            /// 클라이언트는 접근 서버에 유저으  고객 대응 리스트를 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataSuddenListRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 134; } }
            }
            /// <summary>
            /// 스키마 : 유저의 가방 소모 아이템 리스트 요청
            /// 클라이언트는 접근 서버에 유저의 가방에 소비 아이템 리스트 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataConsumableItemInventoryListRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 147; } }
            }
            /// <summary>
            /// 스키마 : 유저의 집 가챠 무료 쿨타임 리스트 요청
            /// 클라이언트는 접근 서버에 유저의 집 가챠 무료 쿨타임 리스트 요청한다.
            /// </summary>
            [ProtoContract()]
            public struct UserGameDataHouseGachaFreeCoolDownListRequest : IToServerWithUser
            {
                [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]public Int64 UserKey { get; set; }
                [ProtoMember(3)]public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }
                public Int32 packet_id { get { return 148; } }
            }
            /// <summary>
            /// 로그인을 할 때 사용하는 유저 토큰을 갱신하는 패킷입니다.
            /// </summary>
            [ProtoContract()]
            public struct LoginAccountRefreshUserTokenRequest : IToServerWithUserSystem
            {
                /// <summary>
                /// IToServerWithUserSystem requests have no TransactionSerial or UserToken, so
                /// UserKey is tag 1 here and AccountUUID is tag 2. This differs from the
                /// IToServerWithUser requests, where UserKey is tag 2. Renumbering these to match
                /// the other requests would break decoding on the receiver.
                /// </summary>
                [ProtoMember(1)]public Int64 UserKey { get; set; }
                [ProtoMember(2)]public String AccountUUID { get; set; }

                public Int32 packet_id { get { return 146; } }
            }
            /// <summary>
            /// 스키마 : 서버 이전 정보 요청
            /// 클라이언트는 접근 서버에 게임 서버간의 접근 이전에 요청도는 패킷이다.
            /// </summary>
            [ProtoContract()]
            public struct AccessInfoRelocationRequest : IToServerWithUserSystem
            {
                /// <summary>
                /// This has the same two-field layout as LoginAccountRefreshUserTokenRequest. Only
                /// packet_id 2 versus 146 separates them.
                /// </summary>
                [ProtoMember(1)]public Int64 UserKey { get; set; }
                [ProtoMember(2)]public String AccountUUID { get; set; }

                public Int32 packet_id { get { return 2; } }
            }
            /// <summary>
            /// 요청: 나의 친구리스트를 가져옭니다.
            /// </summary>
            [ProtoContract()]
            public struct FriendUserMyFriendRequest : IToServerWithHttp, IToServerWithUser
            {
                /// <summary>
                /// An attribute on its own line still applies to the property that follows. These
                /// tags match the shared header numbers of the other requests.
                /// </summary>
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }

                /// <summary>
                /// This friend-list request returns true, while the other friend requests return
                /// false, even though it carries no fields beyond the header.
                /// </summary>
                public bool IsTransactionable { get { return true; } }   
                
                public Int32 packet_id { get { return 125; } }
            }
            /// <summary>
            /// 유저 검색 요청
            /// </summary>
            [ProtoContract()]
            public struct FriendUserSearchRequest : IToServerWithHttp, IToServerWithUser
            {
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }
                /// <summary>
                /// The search text travels as a string at tag 4. protobuf-net writes nothing for a
                /// null string, so an unset name sends no tag 4 at all.
                /// </summary>
                [ProtoMember(4)]
                public String SerachNickName { get; set; }
                

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 126; } }
            }
            /// <summary>
            /// 유저 검색 요청
            /// </summary>
            [ProtoContract()]
            public struct FriendUserSearchNominationRequest : IToServerWithHttp, IToServerWithUser
            {
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 127; } }
            }
            /// <summary>
            /// 유저 방명록 갯수 요청
            /// </summary>
            [ProtoContract()]
            public struct FriendUserSearchGuestBookCountRequest : IToServerWithHttp, IToServerWithUser
            {
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }
                /// <summary>
                /// FriendUserKey sits at tag 4 and is separate from UserKey at tag 2. Swapping the
                /// two values sends the request with the wrong keys, and nothing in this type would
                /// detect it.
                /// </summary>
                [ProtoMember(4)]
                public Int64 FriendUserKey { get; set; }
                

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 142; } }
            }
            /// <summary>
            /// 유저 방명록 갯수 요청
            /// </summary>
            [ProtoContract()]
            public struct FriendUserSearchGuestBookRequest : IToServerWithHttp, IToServerWithUser
            {
                /// <summary>
                /// This shares tags 1 to 4 with FriendUserSearchGuestBookCountRequest and adds
                /// PageIndex at tag 5. The two types are told apart by packet_id 128 versus 142.
                /// </summary>
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }
                [ProtoMember(4)]
                public Int64 FriendUserKey { get; set; }
                /// <summary>
                /// As with the map-piece request, a zero PageIndex is omitted when serialized and
                /// reads back as 0.
                /// </summary>
                [ProtoMember(5)]
                public Int32 PageIndex { get; set; }
                

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 128; } }
            }
            /// <summary>
            /// 유저 방명록 삭제 요청
            /// </summary>
            [ProtoContract()]
            public struct FriendUserRemoveGuestBookRequest : IToServerWithHttp, IToServerWithUser
            {
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }
                /// <summary>
                /// GuestBookKey is an Int64 at tag 4, the slot the other friend requests use for a
                /// user key. Only packet_id 129 says how tag 4 is meant here.
                /// </summary>
                [ProtoMember(4)]
                public Int64 GuestBookKey { get; set; }
                

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 129; } }
            }
            /// <summary>
            /// 유저 TownInfo 검색 요청
            /// </summary>
            [ProtoContract()]
            public struct FriendUserTownInfoRequest : IToServerWithHttp, IToServerWithUser
            {
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }
                [ProtoMember(4)]
                public Int64 FriendUserKey { get; set; }
                

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 130; } }
            }
            /// <summary>
            /// 도와줄 친구 리스트 요청 
            /// </summary>
            [ProtoContract()]
            public struct FriendUserMandAcceptHelpCheckListRequest : IToServerWithHttp, IToServerWithUser
            {
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 139; } }
            }
            /// <summary>
            /// 유저 검색 요청
            /// </summary>
            [ProtoContract()]
            public struct FriendUserInfoRequest : IToServerWithHttp, IToServerWithUser
            {
                [ProtoMember(1)]
                public Int64 TransactionSerial { get; set; }
                [ProtoMember(2)]
                public Int64 UserKey { get; set; }
                [ProtoMember(3)]
                public String UserToken { get; set; }
                /// <summary>
                /// VisitUserKey also uses tag 4. In a default-constructed struct it is 0, which is
                /// not written on the wire.
                /// </summary>
                [ProtoMember(4)]
                public Int64 VisitUserKey { get; set; }
                

                public bool IsTransactionable { get { return false; } }   
                
                public Int32 packet_id { get { return 158; } }
            }
        }
    }
}
