/*
 * Defines the protobuf-net message contracts a client sends to the server for normal and house
 * quests, cash shop purchases, treasure boxes, system gifts and the wandering merchant. Each
 * struct puts TransactionSerial, UserKey and UserToken on tags 1 to 3 and its request-specific
 * data on the tags after them. packet_id turns the struct into a SERVER_PACKET_KIND_ID number, and
 * IsTransactionable returns a fixed flag. List and object members are backed by private fields
 * that the getter fills on first read, so reading them never yields null. The types only hold data
 * and describe their wire layout; nothing here sends or handles them.
 */
using System.Collections.Generic;
using ProtoBuf;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using VELROVIK.GlobalBasis;
using OwlLibForUnity;

namespace VELROVIK.ClientServerPacket.ToServer
{
    //클라이언트에서 보낸 보상획득완료 수행할 통상퀘스트 정보 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct NormalQuestCompleteWithCashRequest : IToServerWithUser
    {
        /// <summary>
        /// Protobuf matches members by these tag numbers, not by name or source order. Renumbering
        /// a tag in any struct here means packets built with the old numbers no longer decode into
        /// the same members.
        /// </summary>
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        /// <summary>
        /// A public field rather than a property. protobuf-net serializes it the same way once it
        /// carries a tag.
        /// </summary>
        [ProtoMember(4)]
        public int QuestId;
        [ProtoMember(5)]
        public int CurrentCoin;
        /// <summary>
        /// Coin and cash are sent as plain ints, and this struct checks neither their range nor
        /// their sign.
        /// </summary>
        [ProtoMember(6)]
        public int CurrentCash;
        [ProtoMember(7)]
        public int HouseMapStorageSlotKey;
        [ProtoMember(8)]
        public int HouseId;
        //보상 획득 목록
        [ProtoMember(9)]
        public List<UserStorageSlot> AcquireRewardStorageSlotList
        {
             // The getter stores a new list in the backing field on first read. Because this is a
             // struct, that store lands only in the copy being read. Adding items through a copy,
             // such as one returned from a method, leaves the original's field null.
             get { return this.m_AcquireRewardStorageSlotList ?? (this.m_AcquireRewardStorageSlotList = new List<UserStorageSlot>()); }
             set { this.m_AcquireRewardStorageSlotList = value; }
        }
        /// <summary>
        /// This field has no tag of its own, so it reaches the wire only through the tagged
        /// property above.
        /// </summary>
        private List<UserStorageSlot> m_AcquireRewardStorageSlotList;
        
        public bool IsTransactionable
        {
            // A constant that does not depend on the packet's contents.
            get { return true; }
        }

        public int packet_id
        {
            // The enum member's numeric value identifies the packet kind. Renumbering the enum
            // changes the id this packet reports without any edit here.
            get { return (int)SERVER_PACKET_KIND_ID.NORMAL_QUEST_COMPLETE_WITH_CASH; }
        }
    }

    //클라이언트에서 보낸 통상퀘스트 수행포기 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct NormalQuestCancelRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        /// <summary>
        /// QuestId is the only data beyond the three shared members. Together those four members
        /// are the whole wire payload of a cancel request.
        /// </summary>
        [ProtoMember(4)]
        public int QuestId;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.NORMAL_QUEST_CANCEL; }
        }
    }

    //클라이언트에서 보낸 저택 퀘스트 수행 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct HouseQuestAcceptRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        /// <summary>
        /// House requests name the house by two ints: a storage slot key and a HouseId. Both
        /// default to 0 when the struct is created without setting them.
        /// </summary>
        [ProtoMember(4)]
        public int HouseMapStorageSlotKey;
        [ProtoMember(5)]
        public int HouseId;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.HOUSE_QUEST_ACCEPT; }
        }
    }

    //클라이언트에서 보낸 저택 퀘스트 긴급수행 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct HouseQuestAcceptWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        [ProtoMember(4)]
        public int HouseMapStorageSlotKey;
        [ProtoMember(5)]
        public int HouseId;
        [ProtoMember(6)]
        public int CurrentCoin;
        [ProtoMember(7)]
        public int CurrentCash;
        /// <summary>
        /// UseCurrency is a UserCost value. Tag 8 is written only when the serializer finds it set.
        /// </summary>
        [ProtoMember(8)]
        public UserCost UseCurrency;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.HOUSE_QUEST_ACCEPT_WITH_CASH; }
        }
    }

    //클라이언트에서 보낸 저택 퀘스트 수행포기 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct HouseQuestCancelRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        /// <summary>
        /// This struct has the same members and tags as HouseQuestAcceptRequest. Only packet_id
        /// tells the two apart on the receiving side.
        /// </summary>
        [ProtoMember(4)]
        public int HouseMapStorageSlotKey;
        [ProtoMember(5)]
        public int HouseId;

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.HOUSE_QUEST_CANCEL; }
        }
    }

    //클라이언트에서 보낸 저택 퀘스트 보상획득 완료 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct HouseQuestCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        [ProtoMember(4)]
        public int HouseMapStorageSlotKey;
        [ProtoMember(5)]
        public int HouseId;
        /// <summary>
        /// Tags 6 to 8 carry three separate acquired amounts as ints. The struct does not derive or
        /// validate them.
        /// </summary>
        [ProtoMember(6)]
        public int AcquireCoin;
        [ProtoMember(7)]
        public int AcquireCharacterExp;
        [ProtoMember(8)]
        public int AcquireHouseExp;    
        //사용된 퀘스트 조건용 리소스 아이템 배열
        [ProtoMember(9)]
        public List<UserItem> UseConditionResourceItems
        {
            // An empty repeated field is not written in protobuf, so a decoded packet with no
            // items leaves the backing field null. This getter then returns an empty list rather
            // than null.
            get { return this.m_UseConditionResourceItems ?? (this.m_UseConditionResourceItems = new List<UserItem>()); }
            set { this.m_UseConditionResourceItems = value; }
        }
        private List<UserItem> m_UseConditionResourceItems;
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.HOUSE_QUEST_COMPLETE; }
        }
    }

    //클라이언트에서 보낸 캐시샵 구입 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct CashShopBuyProductRequest : IToServerWithUser
    {
        /// <summary>
        /// Zero equals the default of an int field. A request built without setting
        /// EventCashShopProductKey therefore already carries this "none" value.
        /// </summary>
        public const int EVENT_CASH_SHOP_PRODUCT_KEY_NONE = 0;

        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        [ProtoMember(4)]
        public CashShopProductTableTypes CashShopProductTableType;
        [ProtoMember(5)]
        public int CashShopProductId;
        /// <summary>
        /// Compared against EVENT_CASH_SHOP_PRODUCT_KEY_NONE. For example, new
        /// CashShopBuyProductRequest() leaves it 0, which is the same as the constant.
        /// </summary>
        [ProtoMember(6)]
        public int EventCashShopProductKey;
        /// <summary>
        /// UseCurrency and AcquireCurrency share the UserCost type but sit on separate tags, 7 and
        /// 8, so the two are never confused on the wire.
        /// </summary>
        [ProtoMember(7)]
        public UserCost UseCurrency;
        [ProtoMember(8)]
        public UserCost AcquireCurrency;

        //구입 보상 목록
        [ProtoMember(9)]
        public List<UserStorageSlot> AcquireRewardStorageSlotList
        {
            get { return this.m_AcquireRewardStorageSlotList ?? (this.m_AcquireRewardStorageSlotList = new List<UserStorageSlot>()); }
            set { this.m_AcquireRewardStorageSlotList = value; }
        }
        /// <summary>
        /// Tags 10 and 11 come after the list's tag 9 in source order. Protobuf uses only the
        /// numbers, so moving these declarations does not change the encoding.
        /// </summary>
        [ProtoMember(10)]
        public int CurrentCoin;
        [ProtoMember(11)]
        public int CurrentCash;

        /// <summary>
        /// This backing field is shared only with the tag 9 property. It has no tag and is not
        /// encoded directly.
        /// </summary>
        private List<UserStorageSlot> m_AcquireRewardStorageSlotList;

        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.CASH_SHOP_BUY_PRODUCT; }
        }
    }

    //클라이언트에서 보낸 신비의 상자 시작 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct TreasureStartRequest : IToServerWithUser
    {
        /// <summary>
        /// Same scheme as the cash shop constant. Zero matches an unset EventTreasureKey.
        /// </summary>
        public const int EVENT_TREASURE_KEY_NONE = 0;

        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        [ProtoMember(4)]
        public int EventTreasureKey;    
        [ProtoMember(5)]
        public int TreasureId;
        //사용될 저택 맵 스토리지 키 목록
        [ProtoMember(6)]
        public List<int> TreasureHouseMapStroageKeyList
        {
            // This is a list of ints, so the lazy creation yields an empty List<int>. An empty
            // list is sent as no tag 6 entries at all.
            get { return this.treasureHouseMapStroageKeyList ?? (this.treasureHouseMapStroageKeyList = new List<int>()); }
            set { this.treasureHouseMapStroageKeyList = value; }
        }
        [ProtoMember(7)]
        public int CurrentCoin;
        [ProtoMember(8)]
        public int CurrentCash;
        [ProtoMember(9)]
        public UserCost UseCurrency;
        [ProtoMember(10)]
        public UserItem UseResourceItem
        {
            // Unlike the lists, this getter creates a single new UserItem when the field is empty.
            // A request that never set the item still reads as a default UserItem, so null checks
            // cannot tell unset from set.
            get { return this.useResourceItem ?? (this.useResourceItem = new UserItem()); }
            set { this.useResourceItem = value; }
        }

        private List<int> treasureHouseMapStroageKeyList;
        /// <summary>
        /// The ?? in the getter needs a reference type, so UserItem is a class, and the struct
        /// holds a reference to it rather than a copy of its data.
        /// </summary>
        private UserItem useResourceItem;
        
        public bool IsTransactionable
        {
            get { return true; }
        }
        
        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.TREASURE_START; }
        }
    }
    
    //클라이언를 보낸 신비의 상자 완료 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct TreasureCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        [ProtoMember(4)]
        public int TreasureId;
        //보상 획득 목록
        [ProtoMember(5)]
        public List<UserStorageSlot> AcquireRewardStorageSlotList
        {
            // The reward list is the only payload besides TreasureId. This follows the same lazy
            // pattern as the quest completion request.
            get { return this.m_AcquireRewardStorageSlotList ?? (this.m_AcquireRewardStorageSlotList = new List<UserStorageSlot>()); }
            set { this.m_AcquireRewardStorageSlotList = value; }
        }

        private List<UserStorageSlot> m_AcquireRewardStorageSlotList;

        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.TREASURE_COMPLETE; }
        }
    }

    //클라이언트에서 보낸 신비의 상자 유상 즉시 성과 패킷 데이터 구조체
    [ProtoContract]
    public struct TreasureSuccessWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        [ProtoMember(4)]
        public int TreasureId;
        [ProtoMember(5)]
        public int CurrentCoin;
        [ProtoMember(6)]
        public int CurrentCash;
        /// <summary>
        /// This request carries TreasureId, the coin and cash ints and UseCurrency, but no reward
        /// list.
        /// </summary>
        [ProtoMember(7)]
        public UserCost UseCurrency;
        

        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.TREASURE_SUCCESS_WITH_CASH; }
        }
    }

    //클라이언트에서 보낸 시스템 선물 탭 정보 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct SystemGiftRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        //해당 탭 페이지 Index
        [ProtoMember(4)]
        public short PageIndex { get; set; }

        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.SYSTEM_GIFT; }
        }
    }
    
    //클라이언트에서 보낸 시스템 선물 체크 패킷 데이터 구조체
    [ProtoContract]
    public struct SystemGiftCheckRequest : IToServerWithUser
    {
        /// <summary>
        /// This request has nothing beyond tags 1 to 3. packet_id is what distinguishes it from the
        /// other bare requests.
        /// </summary>
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }

        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.SYSTEM_GIFT_CHECK; }
        }
    }

    //클라이언트에서 보낸 시스템 선물 체크 수령 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct SystemGiftGetItemRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        //시스템 선물 획득 아이템 키 값
        [ProtoMember(4)]
        public long GiftKey { get; set; }
        //시스템 선물 획득 아이템 정보
        [ProtoMember(5)]
        public UserStorageSlot AcquireRewardStorageSlot
        {
            // This getter holds a single slot, not a list. It is created on first read just as
            // UseResourceItem is.
            get { return this.m_AcquireRewardStorageSlot ?? (this.m_AcquireRewardStorageSlot = new UserStorageSlot()); }
            set { this.m_AcquireRewardStorageSlot = value; }
        }
        
        private UserStorageSlot m_AcquireRewardStorageSlot;

        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.SYSTEM_GIFT_GET_ITEM; }
        }
    }

    //클라이언트에서 보낸 떠돌이 상인 퀘스트 정보 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct MerchantWandererQuestListRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        
        public bool IsTransactionable
        {
            // Of the requests in this file, only this one and the next two wandering merchant
            // requests return false here. Every other struct returns true.
            get { return false; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.MERCHANT_WANDERER_QUEST_LIST; }
        }
    }
    
    
    //클라이언트에서 보낸 떠돌이 상인 내 저택 방문 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct MerchantWandererComingCheckRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }


        public bool IsTransactionable
        {
            // This is false, like the merchant quest list request.
            get { return false; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.MERCHANT_WANDERER_COMING_CHECK; }
        }
    }
    
    //클라이언트에서 보낸 떠돌이 상인 내 저택 탈퇴 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct MerchantWandererWalkOutRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        
        public bool IsTransactionable
        {
            // This is false, the last of the three merchant requests that do so.
            get { return false; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.MERCHANT_WANDERER_WALK_OUT; }
        }
    }
    
    //클라이언트에서 보낸 떠돌이 상인 퀘스트 완료 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct MerchantWandererQuestCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        [ProtoMember(4)]
        public int QuestId;
        //사용된 교역품 목록
        [ProtoMember(5)]
        public List<UserItem> UseTradeItemList
        {
            // The traded items and the rewards are two independent lists on tags 5 and 6. Each is
            // filled lazily through its own backing field.
            get { return this.useTradeItemList ?? (this.useTradeItemList = new List<UserItem>()); }
            set { this.useTradeItemList = value; }
        }
        //보상 획득 목록
        [ProtoMember(6)]
        public List<UserStorageSlot> AcquireRewardStorageSlotList
        {
            get { return this.acquireRewardStorageSlotList ?? (this.acquireRewardStorageSlotList = new List<UserStorageSlot>()); }
            set { this.acquireRewardStorageSlotList = value; }
        }

        private List<UserItem> useTradeItemList;
        private List<UserStorageSlot> acquireRewardStorageSlotList;

        /// <summary>
        /// This returns true, even though the merchant list, visit and walk-out requests above
        /// return false.
        /// </summary>
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.MERCHANT_WANDERER_QUEST_COMPLETE; }
        }
    }
    
    //클라이언트에서 보낸 떠돌이 상인 저택 업그레이드 시작 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct MerchantWandererHouseUpgradeStartRequest : IToServerWithUser
    {
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        /// <summary>
        /// The current house level is sent as an int alongside the coin and cash balances. Nothing
        /// in the struct checks whether these values agree with each other.
        /// </summary>
        [ProtoMember(4)]
        public int CurrentMerchantWandererHouseLevel;
        [ProtoMember(5)]
        public int CurrentCoin;
        [ProtoMember(6)]
        public int CurrentCash;


        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.MERCHANT_WANDERER_HOUSE_UPGRADE_START; }
        }
    }
    //클라이언트에서 보낸 떠돌이 상인 저택 업그레이드 완료 요청 패킷 데이터 구조체
    [ProtoContract]
    public struct MerchantWandererHouseUpgradeCompleteRequest : IToServerWithUser
    {
        /// <summary>
        /// This request carries only the three shared members, and its kind is told apart by
        /// packet_id alone.
        /// </summary>
        [ProtoMember(1)]
        public long TransactionSerial { get; set; }
        [ProtoMember(2)]
        public long UserKey { get; set; }
        [ProtoMember(3)]
        public string UserToken { get; set; }
        
        public bool IsTransactionable
        {
            get { return true; }
        }

        public int packet_id
        {
            get { return (int)SERVER_PACKET_KIND_ID.MERCHANT_WANDERER_HOUSE_UPGRADE_COMPLETE; }
        }
    }

}
