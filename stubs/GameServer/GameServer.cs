// Stand-in for the game's TCP game server and its HTTP server (friend pages, and as resource server the files of stubs/GameServer/www plus localdb.unity3d packed from the game's LocalDB SQL); loopback only, computes no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ProtoBuf.Meta;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using OwlLibForUnity.Network.Packet.DataSerializer;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class GameServer
{
	class Account
	{
		public long m_UserKey;
		public string m_UUID;
		public string m_UserToken;
		public string m_NickName;
		public string m_TownName;
	}

	//HttpSend 의 page 이름 -> packet_id
	static readonly Dictionary<string, int> s_Pages = new Dictionary<string, int>
	{
		{ "FriendMyFriendList", 125 }, { "FriendSearchList", 126 }, { "FriendSearchNominationList", 127 }, { "FriendGuestBookList", 128 },
		{ "FriendTownList_V1", 130 }, { "FriendAcceptHelpCheckList", 139 }, { "FriendGuestBookCount", 142 },
	};

	readonly TypeModel m_RequestModel = new VELROVIKClientPacketDataSerializerRequest();
	readonly TypeModel m_ResponseModel = new VELROVIKClientPacketDataSerializerResponse();
	readonly PacketSerializer<PacketBinaryHeader> m_Response;
	readonly Dictionary<int, Type[]> m_Pairs = new Dictionary<int, Type[]>();	//packet_id -> 요청, 응답
	readonly Dictionary<string, Account> m_Benders = new Dictionary<string, Account>();
	readonly Dictionary<long, Account> m_Accounts = new Dictionary<long, Account>();
	readonly string m_Root;
	readonly string m_ResPath;	//DevSettings 의 리소스 서버 경로 (www 폴더)
	public int TcpPort;
	public int HttpPort;
	// what a test gives the answers of a response type (none unless a test sets it)
	public readonly Dictionary<Type, Func<object, object>> Given = new Dictionary<Type, Func<object, object>>();

	public static void Main(string[] args)
	{
		GameServer server = Start(args.Length > 0 ? int.Parse(args[0]) : 7700, args.Length > 1 ? int.Parse(args[1]) : 7701);
		Console.WriteLine("GameServer: tcp 127.0.0.1:{0}, http://127.0.0.1:{1}/", server.TcpPort, server.HttpPort);
		Thread.Sleep(Timeout.Infinite);
	}

	public static GameServer Start(int tcpPort, int httpPort)
	{
		GameServer server = new GameServer();
		TcpListener tcp = new TcpListener(IPAddress.Loopback, tcpPort);
		tcp.Start();
		server.TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
		HttpListener http = new HttpListener();
		http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", httpPort));
		http.Start();
		server.HttpPort = httpPort;

		new Thread(() => { while (true) { TcpClient client = tcp.AcceptTcpClient(); Task.Run(() => server.Serve(client)); } }) { IsBackground = true }.Start();
		new Thread(() => { while (true) { HttpListenerContext context = http.GetContext(); Task.Run(() => server.Serve(context)); } }) { IsBackground = true }.Start();
		return server;
	}

	GameServer()
	{
		m_Response = new PacketSerializer<PacketBinaryHeader>(new PacketBinaryHeaderSerializer(), new ProtoBufSerializerWithTypeModel(m_ResponseModel));
		Type[] types = typeof(VELROVIKClientPacketDataSerializerRequest).Assembly.GetTypes().Where(t => typeof(IPacketData).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
		foreach (Type request in types.Where(t => t.Name.Contains("Request")))
		{
			Type response = types.FirstOrDefault(t => t.Name == request.Name.Replace("Request", "Response"));
			if (response != null)
				m_Pairs[((IPacketData)Activator.CreateInstance(request)).packet_id] = new Type[] { request, response };
		}

		m_Root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(m_Root, "VELROVIK.slnx")))
			m_Root = Path.GetDirectoryName(m_Root);
		//www = m_url_resserver_Private 의 경로; rootview_Notice 는 그 두 단계 위의 Notice 를 읽는다 (www/Notice)
		m_ResPath = new Uri(System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(m_Root, "004_Assets/src/Assets/Resources/DevSettings/DevSettings.json"))).RootElement.GetProperty("m_url_resserver_Private").GetString()).AbsolutePath.Trim('/') + "/";
	}

	//요청 frame 하나에 응답 frame 하나
	void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				byte[] header = new byte[m_Response.HeaderSerializer.HeaderSize];
				while (true)
				{
					stream.ReadExactly(header);
					PacketBinaryHeader h = m_Response.HeaderSerializer.Deserialize(new MemoryStream(header));
					byte[] body = new byte[h.PacketSize - header.Length];
					stream.ReadExactly(body);

					PacketWrapper<PacketBinaryHeader, object> packet = new PacketWrapper<PacketBinaryHeader, object>();
					packet.Data = Answer(h.PacketID, body);
					packet.Header = new PacketBinaryHeader(((IPacketData)packet.Data).packet_id);
					MemoryStream frame = new MemoryStream();
					packet.Serialize(m_Response, frame);
					stream.Write(frame.ToArray());
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException))
					Console.WriteLine(e);
			}
		}
	}

	void Serve(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath.Trim('/');
		if (path.StartsWith(m_ResPath))
			path = path.Substring(m_ResPath.Length);
		string file = Path.Combine(m_Root, "stubs/GameServer/www", path);
		byte[] data = null;
		int packetId;
		if (context.Request.HttpMethod == "POST" && s_Pages.TryGetValue(Path.GetFileName(path), out packetId))
		{
			MemoryStream body = new MemoryStream();
			context.Request.InputStream.CopyTo(body);
			object response = Answer(packetId, body.ToArray());
			MemoryStream stream = new MemoryStream();
			m_Response.DataSerializer.Serialize(stream, ref response);
			data = stream.ToArray();
		}
		else if (File.Exists(file))
			data = File.ReadAllBytes(file);
		else if (path.EndsWith(".unity3d"))
			data = Bundle(file);
		else
			context.Response.StatusCode = 404;

		if (data != null)
			context.Response.OutputStream.Write(data);
		context.Response.Close();
	}

	//AssetBundle = 같은 이름 폴더의 파일들을 담은 zip, localdb 는 LocalDB SQL 을 "LocalDB" 로
	byte[] Bundle(string file)
	{
		MemoryStream stream = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
		{
			string folder = Path.GetFileName(file) == "localdb.unity3d" ? Path.Combine(m_Root, "004_Assets/src/Assets/LocalDB") : Path.ChangeExtension(file, null);
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f).ToArray() : new string[0];
			if (Path.GetFileName(file) != "localdb.unity3d")
				foreach (string f in files)
					zip.CreateEntryFromFile(f, Path.GetFileName(f));
			else
				using (Stream entry = zip.CreateEntry("LocalDB").Open())
					foreach (string f in files.Where(f => f.EndsWith(".sql")))
						entry.Write(File.ReadAllBytes(f));
		}
		return stream.ToArray();
	}

	//응답: ResultNumber 0, 같은 이름과 형의 요청 값, 계정의 키/토큰, class 형 member 는 빈 객체
	object Answer(int packetId, byte[] body)
	{
		Type[] pair;
		if (!m_Pairs.TryGetValue(packetId, out pair))
			return Error(SystemError.Result.PACKET_INVALID);

		object request = m_RequestModel.Deserialize(new MemoryStream(body), null, pair[0]);
		object response = Activator.CreateInstance(pair[1]);
		Account account;
		lock (m_Accounts)
		{
			account = Find(request);
			if (request is IToServerWithUser && (account == null || account.m_UserToken != ((IToServerWithUser)request).UserToken))
				return Error(SystemError.Result.USER_TOKEN_INVALID);
			if (account != null && Member(pair[1], "UserToken") != null && Member(pair[0], "UserToken") == null)
				account.m_UserToken = Guid.NewGuid().ToString("N");
		}

		Fill(response, request, account);
		if (account == null && Member(pair[0], "UserKey") != null)
			Set(response, Member(pair[1], "ResultNumber"), (int)ErrorNumbers.USER_NOT_EXIST);
		Func<object, object> given;
		lock (Given)
			if (Given.TryGetValue(pair[1], out given))
				response = given(response);
			else if (account != null && response is UserGameDataBasicResponseV2)
				response = NewTown((UserGameDataBasicResponseV2)response, account);
		return response;
	}

	//member 마다: 같은 이름의 요청 값, 계정의 것, 빈 값 (class 형은 빈 객체, XBytes 는 이렇게 채운 X 의 GZip)
	void Fill(object response, object request, Account account)
	{
		foreach (MemberInfo member in response.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => m is FieldInfo || (m is PropertyInfo && ((PropertyInfo)m).CanWrite)))
		{
			Type type = TypeOf(member);
			MemberInfo echo = Member(request.GetType(), member.Name);
			object own = null;
			if (member.Name == "AccessServerAddress")
				own = "127.0.0.1:" + TcpPort;
			else if (account != null)
				own = member.Name == "UserKey" || member.Name == "ServiceSerial" ? account.m_UserKey : member.Name == "UUID" ? account.m_UUID : member.Name == "UserToken" ? account.m_UserToken : null;
			object value = new object[] { echo == null ? null : Get(request, echo), own, Empty(type, member.Name, request, account) }.FirstOrDefault(v => v != null && type.IsInstanceOfType(v));
			if (value != null)
				Set(response, member, value);
		}
	}

	//Create/Login 은 Bender 계정으로 (Create 는 언제나 새 계정), 그 밖에는 UserKey (+AccountUUID) 로
	Account Find(object request)
	{
		Type type = request.GetType();
		Account account;
		if (Member(type, "BenderType") != null)
		{
			string bender = string.Join("/", new string[] { "BenderType", "BenderAccountId", "BenderAccountToken" }.Select(n => Get(request, Member(type, n))));
			if (type.Name.StartsWith("Create") || !m_Benders.TryGetValue(bender, out account))
			{
				account = new Account();
				account.m_UserKey = 10001 + m_Accounts.Count;
				account.m_UUID = Guid.NewGuid().ToString();
				m_Benders[bender] = m_Accounts[account.m_UserKey] = account;
				if (request is CreateAccountRequest)
				{
					account.m_NickName = ((CreateAccountRequest)request).NickName;
					account.m_TownName = ((CreateAccountRequest)request).TownName;
				}
			}
			return account;
		}

		MemberInfo key = Member(type, "UserKey"), uuid = Member(type, "AccountUUID");
		if (key == null || !m_Accounts.TryGetValue((long)Get(request, key), out account))
			return null;
		return uuid == null || (string)Get(request, uuid) == account.m_UUID ? account : null;
	}

	//a new town's starting values: level 1 (its town hall, treasure hall and merchant's house too), the map size of LocalDB's TownHall lv 1, a starting purse, the account's names
	UserGameDataBasicResponseV2 NewTown(UserGameDataBasicResponseV2 town, Account account)
	{
		town.Level = 1;
		town.TownHall.Level = town.TreasureHall.Level = town.MerchantWandererHouse.Level = 1;
		SQLiteDB db = new SQLiteDB();
		db.OpenStream("LocalDB", new MemoryStream(Directory.GetFiles(Path.Combine(m_Root, "004_Assets/src/Assets/LocalDB"), "*.sql").OrderBy(f => f).SelectMany(File.ReadAllBytes).ToArray()));
		SQLiteQuery query = new SQLiteQuery(db, "SELECT mapsize FROM TownHall WHERE lv = 1");
		query.Step();
		string[] size = query.GetString("mapsize").Split('x');
		query.Release();
		town.MapSize = new UserTileSize { Width = int.Parse(size[0]), Height = int.Parse(size[1]) };
		town.Coin = 1000;
		town.Cash = 20;
		town.NickName = account.m_NickName;
		town.TownName = account.m_TownName;
		return town;
	}

	object Empty(Type type, string name, object request, Account account)
	{
		if (type == typeof(DateTime))
			return DateTime.Now;
		if (type == typeof(byte[]))	//XBytes: GZip 한 빈 X (SerializerSharpZip 이 푸는 형식)
		{
			Type packed = typeof(SystemError).Assembly.GetTypes().FirstOrDefault(t => t.Name + "Bytes" == name);
			MemoryStream zipped = new MemoryStream();
			using (GZipStream gzip = new GZipStream(zipped, CompressionLevel.Fastest, true))
				if (packed != null)
				{
					object inner = Activator.CreateInstance(packed);
					Fill(inner, request, account);
					m_ResponseModel.Serialize(gzip, inner);
				}
			return zipped.ToArray();
		}
		if (type.IsClass && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null)
			return Activator.CreateInstance(type);
		return null;
	}

	static object Error(SystemError.Result result)
	{
		SystemError error = new SystemError();
		error.ResultNumber = (int)result;
		return error;
	}

	static MemberInfo Member(Type type, string name)
	{
		return (MemberInfo)type.GetField(name) ?? type.GetProperty(name);
	}

	static Type TypeOf(MemberInfo member)
	{
		return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
	}

	static object Get(object o, MemberInfo member)
	{
		return member is FieldInfo ? ((FieldInfo)member).GetValue(o) : ((PropertyInfo)member).GetValue(o);
	}

	static void Set(object o, MemberInfo member, object value)
	{
		if (member is FieldInfo)
			((FieldInfo)member).SetValue(o, value);
		else
			((PropertyInfo)member).SetValue(o, value);
	}
}
