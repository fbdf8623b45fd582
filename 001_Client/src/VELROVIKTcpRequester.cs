/*
 * Runs queued requests one at a time over a TCP connection that it opens, checks and closes
 * itself, all driven by Update. IO callbacks only post actions to m_Events; Update runs them, then
 * steps a state machine: connect, send a version check, fetch a user token when the head job needs
 * one, send the head job and wait for its reply. Replies reach the job's handler through m_Parser.
 * Timeouts and disconnects go to Retry, which reconnects after a cooldown and, past m_RetryCount,
 * calls Fail, which drops every queued job and calls m_Error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using OwlLibForUnity.Network.Tcp;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

/// <summary>
/// 게임서버와 TCP 로 통신한다. 요청은 하나씩 보내고, 응답은 Update 에서 main thread 로 전달한다.
/// 연결마다 VersionCheck, 유저 요청 전에 AccessInfo 로 UserToken 을 받는다.
/// </summary>
public class VELROVIKTcpRequester
{
	public enum FailedCategoryTypes
	{
		ResponseNonSuccess,
	}

	public enum VELROVIKTcpRequesterError
	{
		NetworkTimeoutWhileConnecting,
		NetworkTimeoutWhileSending,
		NetworkTimeoutWhileReceiving,
		DisconnectionCausedBySocketException,
		ServerErrorResponse,
		ResponseIsNotValid,
		ResponseIsNotSuccess,
	}

	public delegate void ErrorDelegate(VELROVIKTcpRequesterError error, BinaryPacket<SystemError> systemErrorPacket);
	public delegate void ChangedUserTokenDelegate(long userKey, string userToken);
	public delegate void FailedObserverDelegate(FailedCategoryTypes failedCategoryType, VELROVIKTcpRequesterError? error, SystemError? systemErrorPacket, int? responseNonSuccessNumber);

	class Job
	{
		/// <summary>
		/// True for jobs from Request; SendNext first fetches a token through AccessInfo when none
		/// is held.
		/// </summary>
		public bool m_WithUser;
		public Func<byte[]> m_Build;	//보낼 때 만든다 (UserToken 이 그때 정해진다)
		/// <summary>
		/// Registers this job's response handler on m_Parser; SendNext calls it just before
		/// building and sending.
		/// </summary>
		public Action m_Regist;
	}

	string m_Host;
	int m_Port;
	int m_ReceiveBufferSize;
	int m_ConnectionBufferSize;
	double m_NetworkTimeout;
	double m_TryCooldownTime;
	int m_RetryCount;
	double m_KeepConnectionTime;
	PacketSerializer<PacketBinaryHeader> m_RequestSerializer;
	PacketSerializer<PacketBinaryHeader> m_ResponseSerializer;
	ErrorDelegate m_Error;
	ChangedUserTokenDelegate m_ChangedUserToken;

	PacketParserWithExcutorEx<PacketBinaryHeader> m_Parser = new PacketParserWithExcutorEx<PacketBinaryHeader>();
	Queue<Action> m_Events = new Queue<Action>();	//IO thread 에서 온 일
	List<Job> m_Jobs = new List<Job>();
	Job m_Current;
	AsyncConnection m_Connection;
	/// <summary>
	/// Incremented by each Connect and each Close; connect callbacks carry the value they started
	/// with, so Connected discards any attempt that is no longer the latest.
	/// </summary>
	int m_ConnectSerial;
	bool m_Connecting;
	bool m_VersionChecked;
	/// <summary>
	/// Built bytes the connection has not yet accepted; while non-null, a timeout counts as a send
	/// timeout.
	/// </summary>
	byte[] m_Unsent;
	MemoryStream m_Received = new MemoryStream();
	/// <summary>
	/// One timer for every state, reset when a connect starts, a connection opens, a request is
	/// sent, a reply arrives or the connection closes; Update compares it with the limit of the
	/// current state.
	/// </summary>
	double m_Elapsed;
	int m_TryCount;

	long m_UserKey;
	string m_AccountUUID;
	/// <summary>
	/// Survives Close, so a reconnect reuses it; only SetUserAccessInfo clears it.
	/// </summary>
	string m_UserToken;

	/// <summary>
	/// Called for every reply with a nonzero ResultNumber, version check and AccessInfo replies
	/// included, before the handler runs.
	/// </summary>
	public FailedObserverDelegate FailedObserver;
	public int ContentsVersion;
	public int LogicVersion;

	public VELROVIKTcpRequester(string host, int port, int receiveBufferSize, int connectionBufferSize,
		double networkTimeout, double tryCooldownTime, int retryCount, double keepConnectionTime,
		PacketSerializer<PacketBinaryHeader> requestSerializer, PacketSerializer<PacketBinaryHeader> responseSerializer,
		ErrorDelegate error, ChangedUserTokenDelegate changedUserToken)
	{
		m_Host = host;
		m_Port = port;
		m_ReceiveBufferSize = receiveBufferSize;
		m_ConnectionBufferSize = connectionBufferSize;
		m_NetworkTimeout = networkTimeout;
		m_TryCooldownTime = tryCooldownTime;
		m_RetryCount = retryCount;
		m_KeepConnectionTime = keepConnectionTime;
		m_RequestSerializer = requestSerializer;
		m_ResponseSerializer = responseSerializer;
		m_Error = error;
		m_ChangedUserToken = changedUserToken;
	}

	public void SetUserAccessInfo(long userKey, string accountUUID)
	{
		m_UserKey = userKey;
		m_AccountUUID = accountUUID;
		m_UserToken = null;
	}

	public void Request<REQ, RES>(REQ packet, PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler handler)
		where REQ : IToServerWithUser, new()
		where RES : IToClientWithUser, new()
	{
		m_Jobs.Add(NewJob(true, () =>
		{
			packet.UserKey = m_UserKey;
			packet.UserToken = m_UserToken;
			return Serialize(packet);
		}, handler));
	}

	public void RequestSystemPacket<REQ, RES>(REQ packet, PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler handler)
		where REQ : IToServerWithSystem, new()
		where RES : IToClientPacketData, new()
	{
		m_Jobs.Add(NewJob(false, () => Serialize(packet), handler));
	}

	public void Update(double deltaTime)
	{
		Action[] events;
		lock (m_Events)
		{
			events = m_Events.ToArray();
			m_Events.Clear();
		}
		foreach (Action e in events)
			e();

		m_Elapsed += deltaTime;
		// Nothing queued: since the last reply reset m_Elapsed, an idle connection closes
		// m_KeepConnectionTime after it.
		if (m_Current == null && m_Jobs.Count == 0)
		{
			if (m_Connection != null && m_Elapsed > m_KeepConnectionTime)
				Close();
		}
		else if (m_Connection == null)
		{
			if (m_Connecting && m_Elapsed > m_NetworkTimeout)
				Retry(VELROVIKTcpRequesterError.NetworkTimeoutWhileConnecting);
			else if (!m_Connecting && (m_TryCount == 0 || m_Elapsed > m_TryCooldownTime))
				Connect();
		}
		else if (m_Current == null)
			SendNext();
		else if (m_Elapsed > m_NetworkTimeout)
			Retry(m_Unsent != null ? VELROVIKTcpRequesterError.NetworkTimeoutWhileSending : VELROVIKTcpRequesterError.NetworkTimeoutWhileReceiving);
	}

	Job NewJob<RES>(bool withUser, Func<byte[]> build, PacketParserObjectEx<BinaryPacket<RES>, PacketBinaryHeader, RES>.PacketHandler handler)
		where RES : IToClientPacketData, new()
	{
		Job job = new Job();
		job.m_WithUser = withUser;
		job.m_Build = build;
		job.m_Regist = () => m_Parser.Regist<BinaryPacket<RES>, RES>(response =>
		{
			// Has no effect for version check and AccessInfo jobs, which never enter m_Jobs.
			m_Jobs.Remove(job);
			m_Current = null;
			m_TryCount = 0;
			m_Elapsed = 0;
			m_Parser.UnRegistAll();
			if (response.Data.ResultNumber != 0 && FailedObserver != null)
				FailedObserver(FailedCategoryTypes.ResponseNonSuccess, VELROVIKTcpRequesterError.ResponseIsNotSuccess, null, response.Data.ResultNumber);
			handler(response);
		});
		return job;
	}

	byte[] Serialize<REQ>(REQ packet) where REQ : IPacketData
	{
		MemoryStream stream = new MemoryStream();
		new BinaryPacket<REQ>(packet).Serialize(m_RequestSerializer, stream);
		return stream.ToArray();
	}

	void SendNext()
	{
		// Runs first on each connection, because Close resets m_VersionChecked.
		if (!m_VersionChecked)
		{
			VersionCheckRequest request = new VersionCheckRequest();
			request.LogicVersion = LogicVersion;
			request.ContentsVersion = ContentsVersion;
			m_Current = NewJob<VersionCheckResponse>(false, () => Serialize(request), response =>
			{
				// A refused version check does not retry: Fail empties the queue.
				if (response.Data.ResultNumber != 0)
					Fail(VELROVIKTcpRequesterError.ServerErrorResponse, null);
				else
					m_VersionChecked = true;
			});
		}
		else if (m_Jobs[0].m_WithUser && m_UserToken == null)
		{
			AccessInfoRequest request = new AccessInfoRequest();
			request.UserKey = m_UserKey;
			request.AccountUUID = m_AccountUUID;
			m_Current = NewJob<AccessInfoResponse>(false, () => Serialize(request), response =>
			{
				if (response.Data.ResultNumber != 0)
					Fail(VELROVIKTcpRequesterError.ServerErrorResponse, null);
				else
					m_ChangedUserToken(m_UserKey, m_UserToken = response.Data.UserToken);
			});
		}
		else
			m_Current = m_Jobs[0];

		// The handler is registered before the bytes leave, and m_Elapsed restarts so the timeout
		// counts from this send.
		m_Current.m_Regist();
		m_Unsent = m_Current.m_Build();
		m_Elapsed = 0;
		Send();
	}

	void Send()
	{
		// A null return keeps the bytes in m_Unsent; the second callback passed to
		// AsyncConnection.Create calls Send again for the current connection.
		if (m_Unsent != null && m_Connection.Send(m_Unsent, 0, m_Unsent.Length) != null)
			m_Unsent = null;
	}

	void Post(Action e)
	{
		lock (m_Events)
			m_Events.Enqueue(e);
	}

	void Connect()
	{
		int serial = ++m_ConnectSerial;
		m_Connecting = true;
		m_Elapsed = 0;
		IAsyncResult result = AsyncConnection.Create(m_Host, m_Port, m_ConnectionBufferSize, m_ReceiveBufferSize,
			(client, ar) => Post(() => Connected(serial, client)),
			(client, ar) => Post(() => { if (client == m_Connection) Send(); }),
			(client, buffer, offset, size) =>
			{
				// Copied so the posted action owns its bytes apart from the buffer the callback
				// was given.
				byte[] received = new byte[size];
				Buffer.BlockCopy(buffer, offset, received, 0, size);
				Post(() => { if (client == m_Connection) Received(received); });
				return size;
			},
			client => Post(() =>
			{
				// Events from a connection that was closed or replaced are dropped.
				if (client != m_Connection)
					return;
				if (m_Current != null)
					Retry(VELROVIKTcpRequesterError.DisconnectionCausedBySocketException);
				else
					Close();
			}));

		// A null result counts as a failed connect and is posted so that Connected handles it
		// inside Update like any other outcome.
		if (result == null)
			Post(() => Connected(serial, null));
	}

	void Connected(int serial, AsyncConnection client)
	{
		if (serial != m_ConnectSerial)
		{
			if (client != null)
				client.Close();
			return;
		}

		m_Connecting = false;
		if (client == null)
			Retry(VELROVIKTcpRequesterError.NetworkTimeoutWhileConnecting);
		else
		{
			m_Connection = client;
			m_Elapsed = 0;
		}
	}

	void Received(byte[] buffer)
	{
		int headerSize = m_ResponseSerializer.HeaderSerializer.HeaderSize;
		m_Received.Position = m_Received.Length;
		m_Received.Write(buffer, 0, buffer.Length);
		// Packets are cut from the front while a full header is buffered; for example with an
		// 8-byte header, 30 bytes buffered and PacketSize 20, the body is bytes 8 to 19 and the
		// last 10 bytes stay for the next packet.
		while (m_Received.Length >= headerSize)
		{
			m_Received.Position = 0;
			PacketBinaryHeader header = m_ResponseSerializer.HeaderSerializer.Deserialize(m_Received);
			// PacketSize includes the header; an incomplete packet waits for more bytes.
			if (m_Received.Length < header.PacketSize)
				return;

			byte[] data = m_Received.ToArray();
			m_Received = new MemoryStream();
			m_Received.Write(data, header.PacketSize, data.Length - header.PacketSize);

			MemoryStream body = new MemoryStream(data, headerSize, header.PacketSize - headerSize);
			if (header.PacketID == new SystemError().packet_id)
			{
				BinaryPacket<SystemError> packet = new BinaryPacket<SystemError>();
				packet.Deserialize(m_ResponseSerializer.DataSerializer, header, body);
				// Fail empties m_Received through Close, which ends the loop; a handler that calls
				// Fail ends it the same way.
				Fail(VELROVIKTcpRequesterError.ResponseIsNotSuccess, packet);
			}
			else
				m_Parser.Parse(m_ResponseSerializer.DataSerializer, header, body);
		}
	}

	void Retry(VELROVIKTcpRequesterError error)
	{
		Close();
		// With m_RetryCount 2, the first two calls raise m_TryCount to 1 and 2 and reconnect; the
		// third sees 2 >= 2 and fails.
		if (m_TryCount++ >= m_RetryCount)
			Fail(error, null);
	}

	void Fail(VELROVIKTcpRequesterError error, BinaryPacket<SystemError> systemErrorPacket)
	{
		Close();
		// With m_TryCount at zero, the next Request connects without waiting the cooldown.
		m_Jobs.Clear();
		m_TryCount = 0;
		m_Error(error, systemErrorPacket);
	}

	//요청 중이던 Job 은 m_Jobs 에 남아 다음 연결에서 다시 보낸다
	void Close()
	{
		if (m_Connection != null)
			m_Connection.Close();
		m_Connection = null;
		m_Connecting = false;
		++m_ConnectSerial;
		m_VersionChecked = false;
		m_Current = null;
		m_Unsent = null;
		m_Received.SetLength(0);
		m_Parser.UnRegistAll();
		m_Elapsed = 0;
	}
}
