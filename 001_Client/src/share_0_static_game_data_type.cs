/*
 * Declares shared enums for account providers, buildings, costs, currencies, devices, house ranks,
 * item kinds, markets and wanderer open reasons. Several enums give one value two names, and two
 * have no member at 0.
 */
namespace VELROVIK
{
    public enum BenderTypes
    {
        NONE = 0,
        FACEBOOK_ACCOUNT = 1,
        GOOGLE_PLUS_ACCOUNT = 2,
        KAKAO_ACCOUNT = 3,
        NAVER_ACCOUNT = 4,
        /// <summary>
        /// GUEST equals NONE (0), so Enum.Parse of either name gives 0, while ToString of 0 may
        /// print either name.
        /// </summary>
        GUEST = NONE,
        FACEBOOK = FACEBOOK_ACCOUNT,
        GOOGLE = GOOGLE_PLUS_ACCOUNT,
    }

    public enum BuildingTypes
    {
        NONE = 0,
        TOWN_HALL = 1,
        MANDRAKE_HOUSE = 2,
        FACTORY = 3,
        DECO = 4,
        TILE = 5,
    }

    public enum CashShopProductTableTypes
    {
        NONE = 0,
        NORMAL_PRODUCT_TYPE_TABLE = 1,
        RECORD_PRODUCT_TYPE_TABLE = 2,
    }

    /// <summary>
    /// No member is 0, so default(CharacterGender) holds 0 with no name.
    /// </summary>
    public enum CharacterGender
    {
        FEMALE = 1,
        MALE = 2,
    }

    public enum CostTypes
    {
        NONE = 0,
        COIN = 1,
        CASH = 2,
        REALMONEY = 3,
        Nothing = NONE,
        Coin = COIN,
        Cash = CASH,
        Certificate = REALMONEY,
    }

    public enum CurrencyTypes
    {
        NONE = 0,
        COIN = 1,
        CASH = 2,
    }

    public enum DeviceTypes
    {
        NONE = 0,
        IOS = 1,
        ANDROID = 2,
    }

    public enum HouseRankTypes
    {
        NONE = 0,
        S = 1,
        A = 2,
        B = 3,
        C = 4,
        D = 5,
        /// <summary>
        /// MAX_COUNT equals D (5) and matches the five ranks S=1 through D=5; NONE is not counted.
        /// </summary>
        MAX_COUNT = 5,
    }

    public enum ItemTypes
    {
        NONE = 0,
        CURRENCY = 1,
        RESOURCE = 2,
        DRESS = 3,
        FACTORY = 4,
        DECO = 5,
        TILE = 6,
        HOUSE = 7,
        /// <summary>
        /// Numbering skips 8 and 9, so a loop from 1 to CONSUMABLE_ITEM hits two unnamed values.
        /// </summary>
        ILLUST_BOOK = 10,
        CONSUMABLE_ITEM = 11,
    }

    public enum MarketTypes
    {
        APPLE = 1,
        GOOGLE = 2,
        ONE = 3,
    }

    public enum MerchantWandererOpenTypes
    {
        NOW_COMING = 0,
        EVENT = 1,
        LAST_OPEN_TIME = 2,
        LEVEL_UP = 3,
        TODAY_CONNECTION = 4,
        NOW_COMING_END_QUEST = 5,
    }
}
