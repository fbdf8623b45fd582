/*
 * Exercises the TCP and HTTP requesters against a GameServer started in this process on loopback.
 * Tcp builds a requester that sends with the request serializer and reads with the response
 * serializer. It routes the error callback, failed observer and handlers into m_Log. Call sends
 * one request, and Pump keeps calling Update until the log grows or 10 seconds pass. The tests
 * then compare m_Log with the exact sequence of callbacks expected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using OwlLibForUnity.Network.Packet.DataSerializer;
using OwlLibForUnity.SharpZipLib;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// The requesters against the stand-in GameServer, started in-process on free loopback ports.
public class RequesterTests
{
	/// <summary>
	/// Static, so one server serves every test in the class. Each test logs in with its own token
	/// or account key.
	/// </summary>
	static readonly GameServer s_Server = GameServer.Start(0, FreePort());
	readonly List<string> m_Log = new List<string>();
	string m_Token;

	static int FreePort()
	{
		// Port 0 lets the OS choose a free port, which is read back before the listener stops.
		// MissingServerGivesConnectTimeout uses such a port with nothing listening.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	static PacketSerializer<PacketBinaryHeader> Serializer(ProtoBuf.Meta.TypeModel model)
	{
		return new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), new ProtoBufSerializerWithTypeModel(model));
	}

	VELROVIKTcpRequester Tcp(int port, string host = "127.0.0.1")
	{
		// The error callback logs the error with the packet's ResultNumber, or null when no packet
		// came. The token callback keeps the latest user token for the HTTP requester.
		VELROVIKTcpRequester tcp = new VELROVIKTcpRequester(host, port, 1 << 20, 1 << 20, 3.0, 0.1, 2, 60.0,
			Serializer(new VELROVIKClientPacketDataSerializerRequest()), Serializer(new VELROVIKClientPacketDataSerializerResponse()),
			(error, packet) => m_Log.Add(error + " " + (packet == null ? "null" : packet.Data.ResultNumber.ToString())),
			(userKey, userToken) => m_Token = userToken);
		// The failed observer logs category, error and result number, so a non-zero result leaves
		// an entry ahead of the handler's.
		tcp.FailedObserver = (category, error, systemError, number) => m_Log.Add(category + " " + error + " " + number);
		return tcp;
	}

	static void Pump(Action<double> update, Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		// Each pass sleeps 10 ms and then advances the requester by 0.01 s. After 10 s it gives
		// up, and the caller sees whatever was logged.
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			Thread.Sleep(10);
			update(0.01);
		}
	}

	RES Call<RES>(VELROVIKTcpRequester tcp, Action<PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler> send) where RES : IPacketData
	{
		RES data = default(RES);
		// Any new log entry ends the wait, including an error entry, so data stays default when no
		// handler ran.
		int count = m_Log.Count;
		send(packet => { m_Log.Add("handler"); data = packet.Data; });
		Pump(tcp.Update, () => m_Log.Count > count);
		return data;
	}

	LoginAccountResponse LogIn(VELROVIKTcpRequester tcp, string bender)
	{
		LoginAccountRequest request = new LoginAccountRequest();
		request.BenderType = BenderTypes.GOOGLE_PLUS_ACCOUNT;
		request.BenderAccountToken = bender;
		// Login goes through RequestSystemPacket, before any user access info is set. Basic uses
		// Request after SetUserAccessInfo.
		return Call<LoginAccountResponse>(tcp, handler => tcp.RequestSystemPacket(request, handler));
	}

	UserGameDataBasicResponseV2 Basic(VELROVIKTcpRequester tcp, long serial)
	{
		UserGameDataBasicRequestV2 request = new UserGameDataBasicRequestV2();
		request.TransactionSerial = serial;
		return Call<UserGameDataBasicResponseV2>(tcp, handler => tcp.Request(request, handler));
	}

	[Fact]
	public void SystemUserAndHttpRequestsAreAnswered()
	{
		VELROVIKTcpRequester tcp = Tcp(s_Server.TcpPort);
		LoginAccountResponse login = LogIn(tcp, "RequesterTests-1");
		Assert.NotEqual(0, login.UserKey);
		tcp.SetUserAccessInfo(login.UserKey, login.UUID);
		// The reply must carry the same serial that was sent, 41.
		Assert.Equal(41, Basic(tcp, 41).TransactionSerial);
		Assert.NotNull(m_Token);

		// The HTTP requester needs the user key and the token the TCP requester reported, so it
		// can only be built after the basic request.
		VELROVIKHttpRequester http = new VELROVIKHttpRequester(login.UserKey, m_Token, "http://127.0.0.1:" + s_Server.HttpPort,
			new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerRequest()), new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse()));
		FriendUserTownInfoResponse? town = null;
		http.SendRequestCallback<FriendUserTownInfoRequest, FriendUserTownInfoResponse>("FriendTownList_V1", new FriendUserTownInfoRequest(), response => town = response);
		Pump(http.Update, () => town != null);
		Assert.Equal(0, town.Value.ResultNumber);
		// The town arrives as compressed bytes that must unzip with the response model.
		Assert.NotNull(new SerializerSharpZip(new ProtoBufSerializerWithTypeModel(new VELROVIKClientPacketDataSerializerResponse())).ByteZipGeneric<UserTownInfomation>(town.Value.UserTownInfomationBytes));
		// Exactly two handler entries means neither request reported an error or failure.
		Assert.Equal(new[] { "handler", "handler" }, m_Log);
	}

	[Fact]
	public void NonZeroResultReachesFailedObserverThenHandler()
	{
		VELROVIKTcpRequester tcp = Tcp(s_Server.TcpPort);
		AccountStateRequest request = new AccountStateRequest();
		request.UserKey = 1;
		request.AccountUUID = "no such account";
		Assert.Equal(1004, Call<AccountStateResponse>(tcp, handler => tcp.RequestSystemPacket(request, handler)).ResultNumber);
		// The failed observer fires before the handler, and the handler still runs with the reply.
		Assert.Equal(new[] { "ResponseNonSuccess ResponseIsNotSuccess 1004", "handler" }, m_Log);
	}

	[Fact]
	public void SystemErrorReachesErrorCallback()
	{
		VELROVIKTcpRequester first = Tcp(s_Server.TcpPort), second = Tcp(s_Server.TcpPort);
		LoginAccountResponse login = LogIn(first, "RequesterTests-2");
		first.SetUserAccessInfo(login.UserKey, login.UUID);
		second.SetUserAccessInfo(login.UserKey, login.UUID);
		Basic(first, 1);
		Basic(second, 1);	// the account gets a new token: the first one's is void now
		// The first requester's next call then fails, so the last entry comes from the error
		// callback with result 105.
		Basic(first, 2);
		Assert.Equal("ResponseIsNotSuccess 105", m_Log[m_Log.Count - 1]);
	}

	[Fact]
	public void MissingServerGivesConnectTimeout()
	{
		// Nothing listens on a fresh free port, so connecting times out and the error callback
		// gets no packet.
		LogIn(Tcp(FreePort()), "nobody");
		Assert.Equal(new[] { "NetworkTimeoutWhileConnecting null" }, m_Log);
	}

	[Fact]
	public void UnknownHostGivesConnectTimeout()
	{
		// An unresolvable host name ends in the same timeout error as a closed port.
		LogIn(Tcp(s_Server.TcpPort, "nosuchhost.invalid"), "nobody");
		Assert.Equal(new[] { "NetworkTimeoutWhileConnecting null" }, m_Log);
	}
}
