/*
 * Checks the client packet layer without a socket. Serializer pairs the binary header serializer
 * with a protobuf body serializer built on the type model passed in. Frame writes one BinaryPacket
 * into a fresh MemoryStream and rewinds it, so reads start at the header. The tests read header
 * and body back as a receiver would, dispatch a response through a registered parser handler,
 * unzip a GZip-compressed town message via SerializerSharpZip, and XOR a frame's body in place.
 * Requests are always read with the request model and responses with the response model.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using OwlLibForUnity.Encript.StaticSizeEncripter;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.DataSerializer;
using OwlLibForUnity.Network.Packet.Headers;
using OwlLibForUnity.SharpZipLib;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using Xunit;

// Framing, dispatch, zip and XOR of the packet layer (001-003), without a socket.
public class PacketLayerTests
{
	static PacketSerializer<PacketBinaryHeader> Serializer(ProtoBuf.Meta.TypeModel model)
	{
		return new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), new ProtoBufSerializerWithTypeModel(model));
	}

	static MemoryStream Frame<T>(PacketSerializer<PacketBinaryHeader> serializer, T data) where T : IPacketData
	{
		MemoryStream ms = new MemoryStream();
		new BinaryPacket<T>(data).Serialize(serializer, ms);
		// Writing leaves the stream positioned at its end. Without rewinding, the header read
		// would start past the data.
		ms.Position = 0;
		return ms;
	}

	[Fact]
	public void RequestFramedAndReadBackAsTheServerWould()
	{
		PacketSerializer<PacketBinaryHeader> serializer = Serializer(new VELROVIKClientPacketDataSerializerRequest());
		UserGameDataBasicRequestV2 request = new UserGameDataBasicRequestV2 { TransactionSerial = 41, UserKey = 9001, UserToken = "token" };
		MemoryStream ms = Frame(serializer, request);

		// Reading the header advances the stream to the body's first byte, so the body read that
		// follows continues from there. The two reads must stay in this order.
		PacketBinaryHeader header = serializer.HeaderSerializer.Deserialize(ms);
		Assert.Equal(7, header.PacketID);
		// PacketSize covers the whole frame, header included: the stream holds this one packet
		// only, and its total length equals PacketSize.
		Assert.Equal(ms.Length, header.PacketSize);
		UserGameDataBasicRequestV2 read = serializer.DataSerializer.Deserialize<UserGameDataBasicRequestV2>(ms);
		Assert.Equal(41, read.TransactionSerial);
		Assert.Equal(9001, read.UserKey);
		Assert.Equal("token", read.UserToken);

		TileBuildOnMapFromShopRequest tile = new TileBuildOnMapFromShopRequest { TileId = 3, IsReverse = true, AcquireTileItem = new UserItem(-1, 2, 1) };
		// Frame returns a new stream each time, so the second packet is read from position 0
		// rather than after the first.
		ms = Frame(serializer, tile);
		Assert.Equal(39, serializer.HeaderSerializer.Deserialize(ms).PacketID);
		tile = serializer.DataSerializer.Deserialize<TileBuildOnMapFromShopRequest>(ms);
		Assert.True(tile.IsReverse);
		Assert.Equal(2, tile.AcquireTileItem.Id);
		// As these asserts show, the constructor's first argument, -1, comes back as
		// StorageSlotKey and its second, 2, comes back as Id.
		Assert.Equal(-1, tile.AcquireTileItem.StorageSlotKey);
	}

	[Fact]
	public void ResponseDispatchedToItsHandlerWithNestedValues()
	{
		PacketSerializer<PacketBinaryHeader> serializer = Serializer(new VELROVIKClientPacketDataSerializerResponse());
		NormalQuestCompleteResponse response = new NormalQuestCompleteResponse { TransactionSerial = 5, QuestId = 12, RewardCurrency = new UserCost(CostTypes.CASH, 30) };
		// The nested exp object and the lists are used here without being created, so the response
		// supplies them itself.
		response.UserHouseIncreaseExp.HouseOnMap = new UserHouseOnMap { HouseId = 4, Level = 2 };
		UserStorageSlotGroup<UserStorageSlot> group = new UserStorageSlotGroup<UserStorageSlot>();
		group.UserStorageSlots.Add(new UserStorageSlot { StorageType = StorageTypes.STORAGETYPE_USERRESOURCEITEM, Id = 6, Count = 3 });
		response.UsedConditionStorageSlotGroupList.Add(group);
		// A UserHouseOnInventory is stored as the reward slot. The last assert checks that the
		// same derived type comes back after the round trip.
		response.RewardUnitList.Add(new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserHouseOnInventory { RewardType = RewardTypes.HOUSE, HouseId = 8 } });
		MemoryStream ms = Frame(serializer, response);

		NormalQuestCompleteResponse got = default(NormalQuestCompleteResponse);
		PacketParserWithExcutorEx<PacketBinaryHeader> parser = new PacketParserWithExcutorEx<PacketBinaryHeader>();
		// Regist maps this packet type to a handler. Parse chooses it from the header just read
		// and runs it before returning, which is why got is already filled when Parse returns
		// true.
		parser.Regist<BinaryPacket<NormalQuestCompleteResponse>, NormalQuestCompleteResponse>(packet => got = packet.Data);
		Assert.True(parser.Parse(serializer.DataSerializer, serializer.HeaderSerializer.Deserialize(ms), ms));

		Assert.Equal(12, got.QuestId);
		Assert.Equal(5, got.TransactionSerial);
		Assert.Equal(CostTypes.CASH, got.RewardCurrency.CostType);
		Assert.Equal(30, got.RewardCurrency.Cost);
		Assert.Equal(2, got.UserHouseIncreaseExp.HouseOnMap.Level);
		Assert.Equal(3, got.UsedConditionStorageSlotGroupList[0].UserStorageSlots[0].Count);
		Assert.Equal(8, Assert.IsType<UserHouseOnInventory>(got.RewardUnitList[0].AcquireRewardSlot).HouseId);
	}

	[Fact]
	public void SharpZipReadsGZippedTownInfomation()
	{
		UserTownInfomation town = new UserTownInfomation { TownHallData = new UserTownHallData { Level = 3 }, MapSize = new UserTileSize { Width = 20, Height = 16 } };
		town.MapPieces.Add(new UserMapPiece { MapPieceIndex = 5, TileId = 2, BuildingType = BuildingTypes.FACTORY, BuildingId = 11 });
		MemoryStream zipped = new MemoryStream();
		// Disposing the GZip stream writes the compressed trailer, so zipped holds a complete
		// archive. ToArray still works after the MemoryStream itself is closed.
		using (GZipOutputStream gzip = new GZipOutputStream(zipped))
			new VELROVIKClientPacketDataSerializerResponse().Serialize(gzip, town);

		// ByteZipGeneric takes the compressed bytes, unzips them and deserializes them with the
		// same response model that wrote them.
		UserTownInfomation read = new SerializerSharpZip(new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse()))
			.ByteZipGeneric<UserTownInfomation>(zipped.ToArray());
		Assert.Equal(3, read.TownHallData.Level);
		Assert.Equal(16, read.MapSize.Height);
		Assert.Equal(11, read.MapPieces[0].BuildingId);
		// The piece carries BuildingId 11, so it must not count as empty.
		Assert.False(read.MapPieces[0].IsEmptyBuilding());
	}

	[Fact]
	public void XorRoundTripOverTheBodyOnly()
	{
		// The store keys encrypters by id, and the calls below pass id 1 to reach the XOR
		// encrypter registered here with a three-byte key.
		StaticSizeEncripterStore<byte> store = new StaticSizeEncripterStore<byte>();
		store.Regist(1, new XORStaticSizeEncripter(new byte[] { 0x13, 0x57, 0x9B }));
		byte[] frame = Frame(Serializer(new VELROVIKClientPacketDataSerializerRequest()), new UserGameDataBasicRequestV2 { UserKey = 77, UserToken = "abc" }).ToArray();
		byte[] plain = (byte[])frame.Clone();

		// Offset PacketBinaryHeader.SIZE and length frame.Length - SIZE limit the XOR to the body,
		// so the header bytes stay as written. The same last argument goes to both calls.
		store.Encript(1, frame, PacketBinaryHeader.SIZE, frame.Length - PacketBinaryHeader.SIZE, 0xA5);
		Assert.Equal(plain[..PacketBinaryHeader.SIZE], frame[..PacketBinaryHeader.SIZE]);
		// Comparing the whole array shows that some body bytes did change.
		Assert.NotEqual(plain, frame);
		store.Decript(1, frame, PacketBinaryHeader.SIZE, frame.Length - PacketBinaryHeader.SIZE, 0xA5);
		// XOR undoes itself, so the same key, range and last argument bring back the plain bytes.
		Assert.Equal(plain, frame);
	}
}
