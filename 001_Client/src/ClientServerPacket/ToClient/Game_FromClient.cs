using ProtoBuf;
using System.Collections.Generic;
using VELROVIK;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToClient
{
    /// <summary>
    /// Response to the client for a factory item-acquire request. The number in each ProtoMember
    /// attribute is the wire tag. Keep the numbers once in use and never give one to a different
    /// field, or the reading side puts data into the wrong member. Add new members under new tags.
    /// </summary>
    [ProtoContract()]
    public struct FactoryMakeItemAcquireResponse : IToClientWithUser
    {
        /// <summary>
        /// Holds a value of the nested Result enum as a plain int. Casting an int to an enum does
        /// not check it, so a code the enum lacks can still arrive and has to be handled as an
        /// unknown failure.
        /// </summary>
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        /// <summary>
        /// ResultNumber and TransactionSerial take tags 1 and 2 in every response in this file;
        /// keep that layout when adding a response.
        /// </summary>
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int FactoryMapStorageSlotKey;
        [ProtoMember(4)]
        public int FactoryId;
        /// <summary>
        /// UserItem is a reference type, since it is used with ?? further down. These plain fields
        /// stay null when the tag is missing from the message, unlike the lazily created members of
        /// TileMoveOnMapResponse.
        /// </summary>
        [ProtoMember(5)]
        public UserItem AcquireResourceItem;
        [ProtoMember(6)]
        public UserItem ChangedResourceItem;

        /// <summary>
        /// Not marked ProtoMember, so it is never serialized; it is a fixed constant per type. Each
        /// response here has its own value (56 to 62, then 68 to 72), and two types with the same
        /// value could not be told apart by it.
        /// </summary>
        public int packet_id { get { return 56; } }

        /// <summary>
        /// The values are result codes, not positions. Members are listed out of numeric order
        /// (5850 before 5750), so their order carries nothing. Codes shared between responses, such
        /// as 5200, have the same value in every Result enum in this file, so changing one here
        /// breaks that match.
        /// </summary>
        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            BUILD_NOT_COMPLETE = 5350,                         // << 건물 건설 미완료 >>

            FACTORY_MAKE_RESOURCE_NOT_EXIST = 5850,	           // << 제조 재료가 존재하지 않음 >>
            FACTORY_INVALID_ID = 5750,                         // << 공장 ID가 잘못 되었음   >>
            FACTORY_NOT_EXIST = 5752,                          // << 존재하지 않는 공장   >>
        }
    }

    [ProtoContract()]
    public struct FactoryMakeItemCompleteWithCashResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int FactoryMapStorageSlotKey;
        [ProtoMember(4)]
        public int FactoryId;
        [ProtoMember(5)]
        public int MakeResourceItemId;
        [ProtoMember(6)]
        public UserCost UsedCurrency;
        [ProtoMember(7)]
        public UserCost ChangedCurrency;
        /// <summary>
        /// TimeSpan has no native protobuf type, and protobuf-net writes it in its own encoding.
        /// The reading side has to use protobuf-net with the same settings to get the value back.
        /// </summary>
        [ProtoMember(8)]
        public System.TimeSpan DecreasedMakeTime;

        public int packet_id { get { return 57; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            BUILD_NOT_COMPLETE = 5350,                         // << 건물 건설 미완료 >>
            INVALID_SYNC_CALCULATE_TIME_PER_CASH = 4002,       // << 동기화 대비 캐시 사용시간 비교 오차 >>
            CASH_NOT_ENOUGH = 5100,                            // << 캐시가 부족 >>

            FACTORY_INVALID_ID = 5750,                         // << 공장 ID가 잘못 되었음   >>
            FACTORY_NOT_EXIST = 5752,                          // << 존재하지 않는 공장   >>
            FACTORY_MAKE_RESOURCE_NOT_EXIST_MAKING_ITEM = 5852,	  // << 제조중 재료가 없음 >>
        }
    }

    [ProtoContract()]
    public struct TownHallMoveOnMapResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        /// <summary>
        /// Tags differ between the move responses. Here IsReverse, PrevMapIndex and ChangedMapIndex
        /// are 3, 4 and 5. House, Factory and Deco put an id at tag 3 and shift these to 4, 5 and
        /// 6. A reader shared between them must not assume one layout.
        /// </summary>
        [ProtoMember(3)]
        public bool IsReverse;
        [ProtoMember(4)]
        public int PrevMapIndex;
        [ProtoMember(5)]
        public int ChangedMapIndex;

        public int packet_id { get { return 58; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            MAP_PIECE_NOT_EXIST = 5650,	                                                        // << 맵 조각이 유저 맵에 존재하지 않음   >>
            MAP_PIECE_BUILDING_NOT_EXIST = 5652,	                                            // << 해당 건물이 건설되지 않음   >>
            MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,                                            // << 맵에 이미 건물이 존재함   >>
            MAP_PIECE_BUILDING_MISMATCH = 5653,	                                                // << 서버와 클라이언트에 데이터 불일치   >>
        }
    }

    [ProtoContract()]
    public struct HouseMoveOnMapResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int HouseId;
        [ProtoMember(4)]
        public bool IsReverse;
        [ProtoMember(5)]
        public int PrevMapIndex;
        [ProtoMember(6)]
        public int ChangedMapIndex;

        public int packet_id { get { return 59; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            MAP_PIECE_NOT_EXIST = 5650,	                                                        // << 맵 조각이 유저 맵에 존재하지 않음   >>
            MAP_PIECE_BUILDING_NOT_EXIST = 5652,	                                            // << 해당 건물이 건설되지 않음   >>
            MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,                                            // << 맵에 이미 건물이 존재함   >>
            MAP_PIECE_BUILDING_MISMATCH = 5653,	                                                // << 서버와 클라이언트에 데이터 불일치   >>
        }
    }

    [ProtoContract()]
    public struct FactoryMoveOnMapResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int FactoryId;
        [ProtoMember(4)]
        public bool IsReverse;
        [ProtoMember(5)]
        public int PrevMapIndex;
        [ProtoMember(6)]
        public int ChangedMapIndex;

        public int packet_id { get { return 60; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            MAP_PIECE_NOT_EXIST = 5650,	                                                        // << 맵 조각이 유저 맵에 존재하지 않음   >>
            MAP_PIECE_BUILDING_NOT_EXIST = 5652,	                                            // << 해당 건물이 건설되지 않음   >>
            MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,                                            // << 맵에 이미 건물이 존재함   >>
            MAP_PIECE_BUILDING_MISMATCH = 5653,	                                                // << 서버와 클라이언트에 데이터 불일치   >>
        }
    }

    [ProtoContract()]
    public struct DecoMoveOnMapResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int DecoId;
        [ProtoMember(4)]
        public bool IsReverse;
        [ProtoMember(5)]
        public int PrevMapIndex;
        [ProtoMember(6)]
        public int ChangedMapIndex;

        public int packet_id { get { return 61; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            MAP_PIECE_NOT_EXIST = 5650,	                                                        // << 맵 조각이 유저 맵에 존재하지 않음   >>
            MAP_PIECE_BUILDING_NOT_EXIST = 5652,	                                            // << 해당 건물이 건설되지 않음   >>
            MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,                                            // << 맵에 이미 건물이 존재함   >>
            MAP_PIECE_BUILDING_MISMATCH = 5653,	                                                // << 서버와 클라이언트에 데이터 불일치   >>
        }
    }

    [ProtoContract()]
    public struct TileMoveOnMapResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        /// <summary>
        /// The tile move has its own layout: two map indexes at tags 3 and 4, TileId at 5 and
        /// IsReverse at 6.
        /// </summary>
        [ProtoMember(3)]
        public int SourceMapIndex;
        [ProtoMember(4)]
        public int DestMapIndex;
        [ProtoMember(5)]
        public int TileId;
        [ProtoMember(6)]
        public bool IsReverse;
        /// <summary>
        /// The getter never returns null; reading it creates and stores an empty UserItem. Because
        /// this is a struct, the store lands only on the copy the getter ran on. Reading through a
        /// copy, such as a readonly field, a foreach variable or a method's return value, makes a
        /// fresh empty object each time, and the original keeps null. Serializing also calls the
        /// getter, so an unset member goes out as an empty message rather than being left out.
        /// </summary>
        [ProtoMember(7)]
        public UserItem AcquiredTileItem { get { return m_AcquiredTileItem ?? (m_AcquiredTileItem = new UserItem()); } set { m_AcquiredTileItem = value; } }
        private UserItem m_AcquiredTileItem;
        [ProtoMember(8)]
        public UserItem ChangedAcquiredTileItem { get { return m_ChangedAcquiredTileItem ?? (m_ChangedAcquiredTileItem = new UserItem()); } set { m_ChangedAcquiredTileItem = value; } }
        private UserItem m_ChangedAcquiredTileItem;

        public int packet_id { get { return 62; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            MAP_PIECE_NOT_EXIST = 5650,	                                                        // << 맵 조각이 유저 맵에 존재하지 않음   >>
            MAP_PIECE_BUILDING_NOT_EXIST = 5652,	                                            // << 해당 건물이 건설되지 않음   >>
            MAP_PIECE_BUILDING_ALREADY_EXIST = 5651,                                            // << 맵에 이미 건물이 존재함   >>
            MAP_PIECE_BUILDING_MISMATCH = 5653,	                                                // << 서버와 클라이언트에 데이터 불일치   >>
        }
    }

    [ProtoContract()]
    public struct NormalQuestAcceptResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int QuestId;
        /// <summary>
        /// Same lazy pattern. AcceptedQuest reads as an empty UserRunningQuest, never null, even
        /// when ResultNumber is a failure code, so check ResultNumber before treating it as real
        /// data.
        /// </summary>
        [ProtoMember(4)]
        public UserRunningQuest AcceptedQuest { get { return m_AcceptedQuest ?? (m_AcceptedQuest = new UserRunningQuest()); } set { m_AcceptedQuest = value; } }
        private UserRunningQuest m_AcceptedQuest;


        public int packet_id { get { return 68; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>


            ECO_INVALID_ID = 6150,                             // << 잘못된 에코 Id   >>
            MANDRAKE_NOT_ENOUGH_ECO_POINT = 6102,              // << 만드레이크 이벤트 목표 포인트 부족 >>
            MANDRAKE_ALREADY_TREASURE = 6101,                  // << 만드레이크 이벤트 보상을 이미 수령하였습니다. >>
            NORMAL_QUEST_NOT_COMPLETE_PRECEDE_QUEST = 5901,    // << 선행 퀘스트를 완료하지 않음 >>
            NORMAL_QUEST_ALREADY_COMPLETE = 5902,              // << 이미 완료한 퀘스트 >>
            NORMAL_QUEST_INVALID_ID = 5900,                    // << 잘못된 퀘스트 ID  >>
            CONDITION_INVALID = 5001,                          // << 잘못된 거래 형식 >>

            NORMAL_QUEST_ALREADY_RUNNING = 5903,               // << 이미 실행중인 퀘스트 >>
            NORMAL_QUEST_FULL_RUNNING_LIST = 5905,             // << 퀘스트 동시 진행 holder 최대 진행 >>
            USER_GAME_DATA_INVALID_ACCESS = 5201,               // << 유저 인벤토리에 잘못된 접근 or 공간 부족 (이건 발생하면 안됨) >>


        }
    }

    [ProtoContract()]
    public struct NormalQuestConditionUpdateResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int QuestId;
        [ProtoMember(4)]
        public int CompleteConditionIndex;
        [ProtoMember(5)]
        public int CompleteConditionState;


        public int packet_id { get { return 69; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            NORMAL_QUEST_NOT_RUNNING = 5904,	               // << 퀘스트 진행되지 않았음 >>
            CONDITION_INVALID = 5001,                          // << 잘못된 거래 형식 >>         
        }
    }

    [ProtoContract()]
    public struct NormalQuestCompleteResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int QuestId;
        [ProtoMember(4)]
        public UserCost RewardCurrency;
        /// <summary>
        /// The lazy getter yields an empty list when nothing was set. An empty list writes no
        /// elements, so after a round trip an unset list and an empty one both read as empty.
        /// </summary>
        [ProtoMember(5)]
        public List<UserStorageSlotGroup<UserStorageSlot>> UsedConditionStorageSlotGroupList { get { return m_UsedConditionStorageSlotGroupList ?? (m_UsedConditionStorageSlotGroupList = new List<UserStorageSlotGroup<UserStorageSlot>>()); } set { m_UsedConditionStorageSlotGroupList = value; } }
        private List<UserStorageSlotGroup<UserStorageSlot>> m_UsedConditionStorageSlotGroupList;
        /// <summary>
        /// ChangedConditionStorageSlotGroupList is filled apart from the used list at tag 5, and
        /// nothing here ties their lengths or order together.
        /// </summary>
        [ProtoMember(6)]
        public UserCost ChangedRewardCurrency;
        [ProtoMember(7)]
        public List<UserStorageSlotGroup<UserStorageSlot>> ChangedConditionStorageSlotGroupList { get { return m_ChangedConditionStorageSlotGroupList ?? (m_ChangedConditionStorageSlotGroupList = new List<UserStorageSlotGroup<UserStorageSlot>>()); } set { m_ChangedConditionStorageSlotGroupList = value; } }
        private List<UserStorageSlotGroup<UserStorageSlot>> m_ChangedConditionStorageSlotGroupList;
        /// <summary>
        /// Same lazy pattern as above. UserCharacterIncreaseExp and UserHouseIncreaseExp read as
        /// empty objects when the server did not set them, so an empty object can mean either no
        /// change or not sent.
        /// </summary>
        [ProtoMember(8)]
        public UserCharacterIncreaseExp UserCharacterIncreaseExp { get { return m_UserCharacterIncreaseExp ?? (m_UserCharacterIncreaseExp = new UserCharacterIncreaseExp()); } set { m_UserCharacterIncreaseExp = value; } }
        private UserCharacterIncreaseExp m_UserCharacterIncreaseExp;
        [ProtoMember(9)]
        public UserHouseIncreaseExp UserHouseIncreaseExp { get { return userHouseIncreaseExp ?? (userHouseIncreaseExp = new UserHouseIncreaseExp()); } set { userHouseIncreaseExp = value; } }
        private UserHouseIncreaseExp userHouseIncreaseExp;
        /// <summary>
        /// CurrentCoin and CurrentCash are int, so a total above int.MaxValue (2,147,483,647)
        /// cannot be carried in this field.
        /// </summary>
        [ProtoMember(10)]
        public int CurrentCoin;
        [ProtoMember(11)]
        public int CurrentCash;
        [ProtoMember(12)]
        public List<RewardNormalTypeResultUnit> RewardUnitList { get { return rewardUnitList ?? (rewardUnitList = new List<RewardNormalTypeResultUnit>()); } set { rewardUnitList = value; } }
        private List<RewardNormalTypeResultUnit> rewardUnitList;

        public int packet_id { get { return 70; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            ECO_INVALID_ID = 6150,                             // << 잘못된 에코 Id   >>
            MANDRAKE_NOT_ENOUGH_ECO_POINT = 6102,              // << 만드레이크 이벤트 목표 포인트 부족 >>
            NORMAL_QUEST_NOT_RUNNING = 5904,                   // << 퀘스트 진행되지 않았음 >>
            CONDITION_INVALID = 5001,                          // << 잘못된 거래 형식 >>
            CASH_NOT_ENOUGH = 5100,                            // << 유저 게임 정보가 일치 하지 않음 (캐시) >>
            CASH_LIMIT_OVER = 5101,			                   // < < 유저가 가질 수 있는 코인이나 캐시의 최대치를 초과함 > >
            COIN_NOT_ENOUGH = 5050,                            // << 코인이 부족  >>
            COIN_LIMIT_OVER = 5051,			                   // < < 유저가 가질 수 있는 코인이나 캐시의 최대치를 초과함 > >
            RESOURCE_INVENTORY_MAX_CAPACITY = 5550,            // << 인벤토리 최대치 >>
            RESOURCE_ITEM_INVALID_ID = 5553,                   // << 잘못된 재료 ID  >>
            FACTORY_INVALID_ID = 5750,                         // << 공장 ID가 잘못 되었음   >>  
            SLOT_NOT_ENOUGH = 5300,                            // << 슬롯 갯수가 부족  >>
            HOUSE_INVALID_ID = 5800,                           // << 잘못된 하우스 ID   >>
            HOUSE_NOT_EXIST = 5803,                            // << 존재하지 않은 하우스 >>
            REWARD_ITEM_INVALID_INFO = 5400,                   // << 아이템 정보가 맞지 않음 >>
        }
    }

    [ProtoContract()]
    public struct NormalQuestCompleteWithCashResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int QuestId;
        /// <summary>
        /// Tags 4 to 7 hold two pairs: the currency spent with ChangedUsedCurrency, and the reward
        /// with ChangedRewardCurrency. Keep each value with its own partner when reading them.
        /// </summary>
        [ProtoMember(4)]
        public UserCost UsedCurrency;
        [ProtoMember(5)]
        public UserCost RewardCurrency;
        [ProtoMember(6)]
        public UserCost ChangedUsedCurrency;
        [ProtoMember(7)]
        public UserCost ChangedRewardCurrency;
        [ProtoMember(8)]
        public UserCharacterIncreaseExp UserCharacterIncreaseExp { get { return m_UserCharacterIncreaseExp ?? (m_UserCharacterIncreaseExp = new UserCharacterIncreaseExp()); } set { m_UserCharacterIncreaseExp = value; } }
        private UserCharacterIncreaseExp m_UserCharacterIncreaseExp;
        [ProtoMember(9)]
        public UserHouseIncreaseExp UserHouseIncreaseExp { get { return userHouseIncreaseExp ?? (userHouseIncreaseExp = new UserHouseIncreaseExp()); } set { userHouseIncreaseExp = value; } }
        private UserHouseIncreaseExp userHouseIncreaseExp;
        [ProtoMember(10)]
        public int CurrentCoin;
        [ProtoMember(11)]
        public int CurrentCash;
        /// <summary>
        /// The same lazy getter as in NormalQuestCompleteResponse, under the same tag 12. Keep the
        /// two in step if either changes.
        /// </summary>
        [ProtoMember(12)]
        public List<RewardNormalTypeResultUnit> RewardUnitList { get { return rewardUnitList ?? (rewardUnitList = new List<RewardNormalTypeResultUnit>()); } set { rewardUnitList = value; } }
        private List<RewardNormalTypeResultUnit> rewardUnitList;

        public int packet_id { get { return 71; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            ECO_INVALID_ID = 6150,                             // << 잘못된 에코 Id   >>
            MANDRAKE_NOT_ENOUGH_ECO_POINT = 6102,              // << 만드레이크 이벤트 목표 포인트 부족 >>
            NORMAL_QUEST_NOT_RUNNING = 5904,                   // << 퀘스트 진행되지 않았음 >>
            CASH_NOT_ENOUGH = 5100,                            // << 유저 게임 정보가 일치 하지 않음 (캐시) >>
            CASH_LIMIT_OVER = 5101,			                   // < < 유저가 가질 수 있는 코인이나 캐시의 최대치를 초과함 > >
            COIN_NOT_ENOUGH = 5050,                            // << 코인이 부족  >>
            COIN_LIMIT_OVER = 5051,			                   // < < 유저가 가질 수 있는 코인이나 캐시의 최대치를 초과함 > >
            RESOURCE_INVENTORY_MAX_CAPACITY = 5550,            // << 인벤토리 최대치 >>
            RESOURCE_ITEM_INVALID_ID = 5553,                   // << 잘못된 재료 ID  >>
            FACTORY_INVALID_ID = 5750,                         // << 공장 ID가 잘못 되었음   >>  
            FACTORY_ALREADY_EXIST = 5751,	                   // << 만들어 질 공장이 이미 존재함   >>    
            SLOT_NOT_ENOUGH = 5300,                            // << 슬롯 갯수가 부족  >>
            HOUSE_INVALID_ID = 5800,                           // << 잘못된 하우스 ID   >>
            HOUSE_NOT_EXIST = 5803,                            // << 존재하지 않은 하우스 >>
            REWARD_ITEM_INVALID_INFO = 5400,                   // << 아이템 정보가 맞지 않음 >>
            NORMAL_QUEST_IMMEDIATELY_COMPLETE_QUEST = 5907,	   // << 즉시 완료할 수 있는 퀘스트 >>
        }
    }

    [ProtoContract()]
    public struct NormalQuestCancelResponse : IToClientWithUser
    {
        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoMember(2)]
        public long TransactionSerial { get; set; }
        [ProtoMember(3)]
        public int QuestId;

        public int packet_id { get { return 72; } }

        public enum Result : int
        {
            SUCCESS = 0,                                       // << 성공 >>
            UNKOWN_FAILED = 1,                                 // 알수없는 실패
            INVALID_INPUT_PARAMETER = 2,                       // << 잘못된 입력정보 >>

            STATIC_GAME_DATA_INVALID = 701,                    // << 정적 게임 정보 잘못됨 >>

            USER_GAME_DATA_MISMATCH = 5200,                    // << 유저 게임 정보가 일치하지 않음 >>

            NORMAL_QUEST_NOT_RUNNING = 5904,                   // << 퀘스트 진행되지 않았음 >>
            NORMAL_QUEST_CANNOT_CACEL_FORCE_QUEST = 5906,	   // << 강제 퀘스트는 포기할 수 없음 >>

        }
    }
}
