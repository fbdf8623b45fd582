/*
 * Defines the protobuf-net request bodies a client sends to place, move, store, sell or finish
 * buildings, decorations and tiles on its map. Each struct implements IToServerWithUser, puts the
 * transaction header at tags 1 to 3, and reports a fixed packet_id and an IsTransactionable that
 * is always true. Tags are scoped per struct, so the same number names different fields in
 * different requests, and changing a tag or a field's type breaks decoding on whichever side still
 * reads the old layout. Being structs, instances are copied on assignment, but a List held in a
 * field, as in FactoryMakeItemRegistRequest, is shared between copies.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>상점에서 집을 맵에 건설</summary>
    [ProtoContract()]
    public struct HouseBuildOnMapFromShopRequest : IToServerWithUser
    {
        /// <summary>
        /// These three are properties rather than fields because IToServerWithUser declares them as
        /// properties. Their tags 1 to 3 repeat unchanged in every request of this file, which
        /// keeps the header's wire encoding identical across all of them.
        /// </summary>
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The shop build names what to place by a plain Int32 id and, unlike the inventory build
        /// with packet_id 41, also sends coin and cash values at tags 7 and 8.
        /// </summary>
        [ProtoMember(4)]public Int32 HouseId;
        [ProtoMember(5)]public Int32 MapIndex;
        /// <summary>
        /// An unassigned Boolean field is false, so a struct built without setting IsReverse is
        /// sent with the flag off.
        /// </summary>
        [ProtoMember(6)]public Boolean IsReverse;
        [ProtoMember(7)]public Int32 CurrentCoin;
        [ProtoMember(8)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        /// <summary>
        /// packet_id is the only member that tells this request apart from
        /// FactoryBuildOnMapFromShopRequest. That struct has the same types in the same order at
        /// tags 1 to 8.
        /// </summary>
        public Int32 packet_id { get { return 36; } }
    }

    /// <summary>상점에서 공장을 맵에 건설</summary>
    [ProtoContract()]
    public struct FactoryBuildOnMapFromShopRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The layout matches the house shop build tag for tag, so sending the wrong struct type
        /// silently issues a different command with the same values.
        /// </summary>
        [ProtoMember(4)]public Int32 FactoryId;
        [ProtoMember(5)]public Int32 MapIndex;
        [ProtoMember(6)]public Boolean IsReverse;
        [ProtoMember(7)]public Int32 CurrentCoin;
        [ProtoMember(8)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 37; } }
    }

    /// <summary>상점에서 장식을 맵에 설치</summary>
    [ProtoContract()]
    public struct DecoBuildOnMapFromShopRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 DecoId;
        [ProtoMember(5)]public Int32 MapIndex;
        [ProtoMember(6)]public Boolean IsReverse;
        [ProtoMember(7)]public Int32 CurrentCoin;
        [ProtoMember(8)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        /// <summary>
        /// This is the third struct with this exact eight-tag layout, and packet_id 38 is what
        /// selects the deco handling.
        /// </summary>
        public Int32 packet_id { get { return 38; } }
    }

    /// <summary>상점에서 타일을 맵에 설치 (있던 타일은 AcquireTileItem 으로 회수)</summary>
    [ProtoContract()]
    public struct TileBuildOnMapFromShopRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 TileId;
        [ProtoMember(5)]public Int32 MapIndex;
        [ProtoMember(6)]public Boolean IsReverse;
        [ProtoMember(7)]public Int32 CurrentCoin;
        [ProtoMember(8)]public Int32 CurrentCash;
        /// <summary>
        /// Tag 9 is the only addition over the other three shop builds, so code shared with them
        /// has to set it separately for tiles.
        /// </summary>
        [ProtoMember(9)]public UserItem AcquireTileItem;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 39; } }
    }

    /// <summary>인벤토리의 집을 맵에 건설</summary>
    [ProtoContract()]
    public struct HouseBuildOnMapFromInventoryRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Inventory builds drop the coin and cash tags and end at tag 6. House and factory still
        /// refer to stock by Int32 id, whereas deco and tile pass a whole UserItem.
        /// </summary>
        [ProtoMember(4)]public Int32 HouseId;
        [ProtoMember(5)]public Int32 MapIndex;
        [ProtoMember(6)]public Boolean IsReverse;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 41; } }
    }

    /// <summary>인벤토리의 공장을 맵에 건설</summary>
    [ProtoContract()]
    public struct FactoryBuildOnMapFromInventoryRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The layout is identical to the house inventory build, and packet_id 42 is the only
        /// difference on the wire.
        /// </summary>
        [ProtoMember(4)]public Int32 FactoryId;
        [ProtoMember(5)]public Int32 MapIndex;
        [ProtoMember(6)]public Boolean IsReverse;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 42; } }
    }

    /// <summary>인벤토리의 장식을 맵에 설치</summary>
    [ProtoContract()]
    public struct DecoBuildOnMapFromInventoryRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Tag 4 here is a UserItem instead of an Int32 id, so the deco and tile inventory builds
        /// are not interchangeable with the house and factory ones despite sharing tag numbers.
        /// </summary>
        [ProtoMember(4)]public UserItem UseDecoItem;
        [ProtoMember(5)]public Int32 MapIndex;
        [ProtoMember(6)]public Boolean IsReverse;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 43; } }
    }

    /// <summary>인벤토리의 타일을 맵에 설치</summary>
    [ProtoContract()]
    public struct TileBuildOnMapFromInventoryRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public UserItem UseTileItem;
        [ProtoMember(5)]public Int32 MapIndex;
        [ProtoMember(6)]public Boolean IsReverse;
        /// <summary>
        /// Tag 7 plays the role that tag 9 plays in TileBuildOnMapFromShopRequest, holding the tile
        /// taken back from MapIndex. UseTileItem at tag 4 names the one put down, so two UserItem
        /// values travel together.
        /// </summary>
        [ProtoMember(7)]public UserItem AcquireTileItem;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 44; } }
    }

    /// <summary>맵의 집을 인벤토리로</summary>
    [ProtoContract()]
    public struct HouseInsertToInventoryFromMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Removing to inventory sends only an id and MapIndex, with no IsReverse or currency tags.
        /// MapIndex stays at tag 5 as in the build requests.
        /// </summary>
        [ProtoMember(4)]public Int32 HouseId;
        [ProtoMember(5)]public Int32 MapIndex;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 45; } }
    }

    /// <summary>맵의 공장을 인벤토리로</summary>
    [ProtoContract()]
    public struct FactoryInsertToInventoryFromMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// This has the same two-field body as the house case and is separated from it only by
        /// packet_id 46.
        /// </summary>
        [ProtoMember(4)]public Int32 FactoryId;
        [ProtoMember(5)]public Int32 MapIndex;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 46; } }
    }

    /// <summary>맵의 장식을 인벤토리로</summary>
    [ProtoContract()]
    public struct DecoInsertToInventoryFromMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Deco and tile removals send the item to acquire as a UserItem rather than an id,
        /// mirroring how their inventory builds send the item used.
        /// </summary>
        [ProtoMember(4)]public UserItem AcquireDecoItem;
        [ProtoMember(5)]public Int32 MapIndex;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 47; } }
    }

    /// <summary>맵의 타일을 인벤토리로</summary>
    [ProtoContract()]
    public struct TileInsertToInventoryFromMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public UserItem AcquireTileItem;
        [ProtoMember(5)]public Int32 MapIndex;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 48; } }
    }

    /// <summary>인벤토리의 장식 판매</summary>
    [ProtoContract()]
    public struct DecoSellFromInventoryRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// A sale from inventory identifies the item as a UserItem and sends no MapIndex, so the
        /// coin and cash values sit at tags 5 and 6.
        /// </summary>
        [ProtoMember(4)]public UserItem SellDecoItem;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 51; } }
    }

    /// <summary>인벤토리의 타일 판매</summary>
    [ProtoContract()]
    public struct TileSellFromInventoryRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public UserItem SellTileItem;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 52; } }
    }

    /// <summary>맵의 장식 판매</summary>
    [ProtoContract()]
    public struct DecoSellFromMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// Map sales make the opposite choice: the item is an Int32 id located by MapIndex, and
        /// currency sits at tags 6 and 7. A UserItem from inventory therefore has no place in this
        /// request.
        /// </summary>
        [ProtoMember(4)]public Int32 MapIndex;
        [ProtoMember(5)]public Int32 SellDecoId;
        [ProtoMember(6)]public Int32 CurrentCoin;
        [ProtoMember(7)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 102; } }
    }

    /// <summary>맵의 타일 판매</summary>
    [ProtoContract()]
    public struct TileSellFromMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 MapIndex;
        /// <summary>
        /// The layout is the same as DecoSellFromMapRequest, and packet_id 103 versus 102 is all
        /// that separates them on the wire.
        /// </summary>
        [ProtoMember(5)]public Int32 SellTileId;
        [ProtoMember(6)]public Int32 CurrentCoin;
        [ProtoMember(7)]public Int32 CurrentCash;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 103; } }
    }

    /// <summary>공장 건설 즉시 완료</summary>
    [ProtoContract()]
    public struct FactoryBuildCompleteWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 FactoryId;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;
        /// <summary>
        /// Each WithCash request in this file ends with a UserCost at its highest tag, after
        /// CurrentCoin and CurrentCash. The plain FactoryBuildCompleteRequest with packet_id 63
        /// carries only FactoryId after the header.
        /// </summary>
        [ProtoMember(7)]public UserCost UseCost;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 53; } }
    }

    /// <summary>공장 생산 대기열 구매</summary>
    [ProtoContract()]
    public struct FactoryMakeItemStorageBuyRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// FactoryMapStorageSlotKey at tag 4 and FactoryId at tag 5 address one production slot
        /// together. The same pair in the same tags appears in the requests with packet_id 55, 56
        /// and 57.
        /// </summary>
        [ProtoMember(4)]public Int32 FactoryMapStorageSlotKey;
        [ProtoMember(5)]public Int32 FactoryId;
        [ProtoMember(6)]public Int32 CurrentCoin;
        [ProtoMember(7)]public Int32 CurrentCash;
        /// <summary>
        /// This is the one request in this file not named WithCash that still carries a UserCost.
        /// </summary>
        [ProtoMember(8)]public UserCost UseCost;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 54; } }
    }

    /// <summary>공장 생산 등록</summary>
    [ProtoContract()]
    public struct FactoryMakeItemRegistRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 FactoryMapStorageSlotKey;
        [ProtoMember(5)]public Int32 FactoryId;
        [ProtoMember(6)]public Int32 MakeResourceItemId;
        /// <summary>
        /// This is a List inside a struct, so it is null in a new struct, and copying the struct
        /// copies only the reference: two copies add to and read the same list. No coin or cash
        /// tags are sent.
        /// </summary>
        [ProtoMember(7)]public List<UserItem> UseResourceItemList;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 55; } }
    }

    /// <summary>공장 생산품 획득</summary>
    [ProtoContract()]
    public struct FactoryMakeItemAcquireRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 FactoryMapStorageSlotKey;
        [ProtoMember(5)]public Int32 FactoryId;
        /// <summary>
        /// The produced item travels as a UserItem at tag 6, and no MakeResourceItemId is sent,
        /// unlike the regist and cash-complete requests.
        /// </summary>
        [ProtoMember(6)]public UserItem AcquireResourceItem;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 56; } }
    }

    /// <summary>공장 생산 즉시 완료</summary>
    [ProtoContract()]
    public struct FactoryMakeItemCompleteWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 FactoryMapStorageSlotKey;
        [ProtoMember(5)]public Int32 FactoryId;
        /// <summary>
        /// This carries MakeResourceItemId like the regist request, followed by the currency values
        /// and UserCost at tags 7 to 9.
        /// </summary>
        [ProtoMember(6)]public Int32 MakeResourceItemId;
        [ProtoMember(7)]public Int32 CurrentCoin;
        [ProtoMember(8)]public Int32 CurrentCash;
        [ProtoMember(9)]public UserCost UseCost;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 57; } }
    }

    /// <summary>마을회관 이동</summary>
    [ProtoContract()]
    public struct TownHallMoveOnMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The town hall move has no id field, so IsReverse takes tag 4 here. The house, factory
        /// and deco moves put their id at tag 4 and IsReverse at tag 5.
        /// </summary>
        [ProtoMember(4)]public Boolean IsReverse;
        /// <summary>
        /// Both the old and the new index are sent, so the body states the move itself and not just
        /// the final position.
        /// </summary>
        [ProtoMember(5)]public Int32 PrevMapIndex;
        [ProtoMember(6)]public Int32 ChangedMapIndex;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 58; } }
    }

    /// <summary>집 이동</summary>
    [ProtoContract()]
    public struct HouseMoveOnMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 HouseId;
        [ProtoMember(5)]public Boolean IsReverse;
        [ProtoMember(6)]public Int32 PrevMapIndex;
        [ProtoMember(7)]public Int32 ChangedMapIndex;

        public bool IsTransactionable { get { return true; } }
        /// <summary>
        /// Moves use consecutive packet ids from 58 to 62, one for each kind of placed object.
        /// </summary>
        public Int32 packet_id { get { return 59; } }
    }

    /// <summary>공장 이동</summary>
    [ProtoContract()]
    public struct FactoryMoveOnMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The layout is the same as HouseMoveOnMapRequest, and packet_id 60 selects the factory.
        /// </summary>
        [ProtoMember(4)]public Int32 FactoryId;
        [ProtoMember(5)]public Boolean IsReverse;
        [ProtoMember(6)]public Int32 PrevMapIndex;
        [ProtoMember(7)]public Int32 ChangedMapIndex;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 60; } }
    }

    /// <summary>장식 이동</summary>
    [ProtoContract()]
    public struct DecoMoveOnMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The layout is the same again, and packet_id 61 selects the deco.
        /// </summary>
        [ProtoMember(4)]public Int32 DecoId;
        [ProtoMember(5)]public Boolean IsReverse;
        [ProtoMember(6)]public Int32 PrevMapIndex;
        [ProtoMember(7)]public Int32 ChangedMapIndex;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 61; } }
    }

    /// <summary>타일 이동 (도착 칸에 있던 타일은 AcquireTileItem 으로 회수)</summary>
    [ProtoContract()]
    public struct TileMoveOnMapRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The tile move gives tags 4 to 7 different meanings from the other moves: source index,
        /// destination index, the tile currently at the source, then IsReverse. An extra UserItem
        /// follows at tag 8.
        /// </summary>
        [ProtoMember(4)]public Int32 SourceMapIndex;
        [ProtoMember(5)]public Int32 DestMapIndex;
        [ProtoMember(6)]public Int32 SourceCurrentTileId;
        [ProtoMember(7)]public Boolean IsReverse;
        [ProtoMember(8)]public UserItem AcquireTileItem;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 62; } }
    }

    /// <summary>공장 건설 완료</summary>
    [ProtoContract()]
    public struct FactoryBuildCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// A non-cash completion sends only the id. Packet ids 63 to 65 are the factory, house and
        /// house-cash completions, while the factory cash completion is 53 above.
        /// </summary>
        [ProtoMember(4)]public Int32 FactoryId;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 63; } }
    }

    /// <summary>집 건설 완료</summary>
    [ProtoContract()]
    public struct HouseBuildCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 HouseId;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 64; } }
    }

    /// <summary>집 건설 즉시 완료</summary>
    [ProtoContract()]
    public struct HouseBuildCompleteWithCashRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// The layout matches FactoryBuildCompleteWithCashRequest tag for tag, so only packet_id 65
        /// versus 53 decides whether a house or a factory is finished.
        /// </summary>
        [ProtoMember(4)]public Int32 HouseId;
        [ProtoMember(5)]public Int32 CurrentCoin;
        [ProtoMember(6)]public Int32 CurrentCash;
        [ProtoMember(7)]public UserCost UseCost;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 65; } }
    }
}
