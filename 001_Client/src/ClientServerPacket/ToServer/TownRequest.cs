/*
 * Declares the user requests for town progress and economy: town hall upgrades and coin
 * collection, inventory expansions, resource sales, basic factory actions, unlocks and two event
 * list queries. Every struct carries the IToServerWithUser header at tags 1 to 3. Each reports
 * IsTransactionable true except CashShopEventListRequest and TreasureEventListRequest, which
 * report false and send only the header. Upgrade-style requests send the current level of what
 * they raise together with coin and cash values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>마을회관 업그레이드 즉시 완료</summary>
    [ProtoContract()]
    public struct TownHallUpgradeCompleteWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The cash completion sends the town hall's current level, the currency values, and a
        /// UserCost at tag 7. The start request below has the same first six tags but no UseCost,
        /// and the plain completion sends only the header.
        /// </summary>
        [ProtoMember(4)]public Int32 CurrentTownHallLevel;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;
        [ProtoMember(7)]public UserCost UseCost;

        public bool IsTransactionable { get { return true; } }
        /// <summary>
        /// The cash completion at 17 is numbered before the start request at 18, so these ids do
        /// not follow the order of the upgrade flow.
        /// </summary>
        public Int32 packet_id { get { return 17; } }
    }

    /// <summary>마을회관 업그레이드 시작</summary>
    [ProtoContract()]
    public struct TownHallUpgradeStartRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 CurrentTownHallLevel;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 18; } }
    }

    /// <summary>마을회관 업그레이드 완료</summary>
    [ProtoContract()]
    public struct TownHallUpgradeCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 19; } }
    }

    /// <summary>마을회관 코인 획득</summary>
    [ProtoContract()]
    public struct TownHallAcquireCoinRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        /// <summary>
        /// Only the header is sent, so the amount of coin collected is not part of the request.
        /// </summary>
        [ProtoMember(3)]public String UserToken { get; set; }

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 20; } }
    }

    /// <summary>자원 인벤토리 확장</summary>
    [ProtoContract()]
    public struct ResourceInventoryUpgradeRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Inventory expansions send the current level rather than a target level. The resource,
        /// deco and tile versions all put it at tag 4, followed by coin and cash at tags 5 and 6.
        /// </summary>
        [ProtoMember(4)]public Int32 CurrentResourceInventoryLevel;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 25; } }
    }

    /// <summary>자원 판매 등록</summary>
    [ProtoContract()]
    public struct ResourceItemSellRegistRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Registering a sale names one resource by id plus an Int32 count, and this struct places
        /// no limits on that count.
        /// </summary>
        [ProtoMember(4)]public Int32 ResourceItemId;
        [ProtoMember(5)]public Int32 ResourceItemCount;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 26; } }
    }

    /// <summary>자원 판매 완료</summary>
    [ProtoContract()]
    public struct ResourceItemSellCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        /// <summary>
        /// Completing a sale sends only the header, so the request does not restate which item or
        /// count was registered.
        /// </summary>
        [ProtoMember(3)]public String UserToken { get; set; }

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 27; } }
    }

    /// <summary>자원 판매 즉시 완료</summary>
    [ProtoContract()]
    public struct ResourceItemSellCompleteWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The cash completion of a sale adds the currency values and a UserCost but, like the
        /// plain completion, names no item.
        /// </summary>
        [ProtoMember(4)]public Int32 CurrentCoin;
        [ProtoMember(5)]public Int32 CurrentCash;
        [ProtoMember(6)]public UserCost UseCost;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 28; } }
    }

    /// <summary>기본 공장 업그레이드</summary>
    [ProtoContract()]
    public struct BasicFactoryUpgradeRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Each basic factory request addresses the factory by TargetBasicFactoryId at tag 4. The
        /// upgrade also sends that factory's current level at tag 5, before the currency tags.
        /// </summary>
        [ProtoMember(4)]public Int32 TargetBasicFactoryId;
        [ProtoMember(5)]public Int32 TargetBasicFactoryCurrentLevel;
        [ProtoMember(6)]public Int32 CurrentCoin;
        [ProtoMember(7)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 29; } }
    }

    /// <summary>기본 공장 자원 획득</summary>
    [ProtoContract()]
    public struct BasicFactoryAcquireItemRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 TargetBasicFactoryId;
        /// <summary>
        /// Acquiring sends the produced item as a UserItem at tag 5 and no currency values.
        /// </summary>
        [ProtoMember(5)]public UserItem AcquireResourceItem;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 30; } }
    }

    /// <summary>기본 공장 즉시 생산</summary>
    [ProtoContract()]
    public struct BasicFactoryMakeItemWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 TargetBasicFactoryId;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;
        /// <summary>
        /// Instant production ends with UserCost at tag 7, the same position the town hall cash
        /// completion uses.
        /// </summary>
        [ProtoMember(7)]public UserCost UseCost;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 31; } }
    }

    /// <summary>공장 잠금 해제</summary>
    [ProtoContract()]
    public struct FactoryUnlockRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The three unlock requests share one layout: an Int32 at tag 4, then coin and cash at
        /// tags 5 and 6. The deco and tile ones name a set id, and packet_ids 33 to 35 tell the
        /// three apart.
        /// </summary>
        [ProtoMember(4)]public Int32 FactoryId;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 33; } }
    }

    /// <summary>장식 세트 잠금 해제</summary>
    [ProtoContract()]
    public struct DecoUnlockRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 DecoSetId;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 34; } }
    }

    /// <summary>타일 세트 잠금 해제</summary>
    [ProtoContract()]
    public struct TileUnlockRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 TileSetId;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 35; } }
    }

    /// <summary>장식 인벤토리 확장</summary>
    [ProtoContract()]
    public struct DecoInventoryUpgradeRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Deco and tile inventory expansions use packet_ids 49 and 50, next to the map requests
        /// rather than next to the resource expansion at 25.
        /// </summary>
        [ProtoMember(4)]public Int32 CurrentDecoInventoryLevel;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 49; } }
    }

    /// <summary>타일 인벤토리 확장</summary>
    [ProtoContract()]
    public struct TileInventoryUpgradeRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 CurrentTileInventoryLevel;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 50; } }
    }

    /// <summary>캐시샵 이벤트 상품 목록</summary>
    [ProtoContract()]
    public struct CashShopEventListRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }

        /// <summary>
        /// The header is still sent exactly as in the transactionable requests, at tags 1 to 3, and
        /// only the IsTransactionable value differs.
        /// </summary>
        public bool IsTransactionable { get { return false; } }
        public Int32 packet_id { get { return 78; } }
    }

    /// <summary>보물 찾기 이벤트 목록</summary>
    [ProtoContract()]
    public struct TreasureEventListRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }

        public bool IsTransactionable { get { return false; } }
        /// <summary>
        /// This has the same shape as the cash shop list query, and packet_id 81 is the only
        /// difference.
        /// </summary>
        public Int32 packet_id { get { return 81; } }
    }
}
