/*
 * Sends protobuf requests over HTTP on a worker task and hands each result back through Update.
 * SendRequestCallback writes the current UserKey and UserToken into packets that carry user data,
 * serializes the packet and uploads it from Task.Run. The task always produces some RES, either
 * the decoded reply or a default one with an error ResultNumber, and queues the callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using OwlLibForUnity.Network.Packet;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

/// <summary>
/// POST {baseUrl}/{pageName} 로 protobuf 요청을 보내고, 응답은 Update 에서 main thread 로 전달한다.
/// 통신 실패는 ResultNumber 50000 + WebExceptionStatus, 응답 변환 실패는 51000 인 응답으로 돌려준다.
/// </summary>
public class VELROVIKHttpRequester
{
	public delegate void CompleteResponse<RES>(RES response);

	public long UserKey;
	public string UserToken;

	string m_BaseUrl;
	IDataSerializer m_RequestSerializer;
	IDataSerializer m_ResponseSerializer;
	/// <summary>
	/// Shared by worker tasks and Update; every access takes its lock.
	/// </summary>
	Queue<Action> m_Completed = new Queue<Action>();

	public VELROVIKHttpRequester(long userKey, string userToken, string baseUrl, IDataSerializer requestSerializer, IDataSerializer responseSerializer)
	{
		UserKey = userKey;
		UserToken = userToken;
		m_BaseUrl = baseUrl;
		m_RequestSerializer = requestSerializer;
		m_ResponseSerializer = responseSerializer;
	}

	public void Update(double deltaTime)
	{
		Action[] completed;
		lock (m_Completed)
		{
			// Snapshot and clear under the lock, then run outside it, so a task finishing
			// meanwhile never waits on a slow callback; its result runs on the next Update.
			completed = m_Completed.ToArray();
			m_Completed.Clear();
		}
		foreach (Action c in completed)
			c();
	}

	public void SendRequestCallback<REQ, RES>(string pageName, REQ packet, CompleteResponse<RES> callback)
		where REQ : IToServerWithHttp, new()
		where RES : IToClientWithHttp, new()
	{
		object data = packet;
		IToServerWithUser user = data as IToServerWithUser;
		if (user != null)
		{
			user.UserKey = UserKey;
			user.UserToken = UserToken;
		}
		MemoryStream body = new MemoryStream();
		m_RequestSerializer.Serialize(body, ref data);
		string url = string.Format("{0}/{1}", m_BaseUrl, pageName);

		Task.Run(() =>
		{
			// Created before the try so both error paths have an object to set ResultNumber on;
			// its other fields keep their defaults.
			RES response = new RES();
			try
			{
				byte[] received = new WebClient().UploadData(url, body.ToArray());
				response = m_ResponseSerializer.Deserialize<RES>(new MemoryStream(received));
			}
			catch (WebException e)
			{
				// For example a WebException with status ConnectFailure (2) yields WEB_EXCEPTION +
				// 2.
				response.ResultNumber = (int)ErrorNumbers.WEB_EXCEPTION + (int)e.Status;
			}
			catch (Exception)
			{
				response.ResultNumber = (int)ErrorNumbers.RESPONSE_CONVERT_FAILED;
			}
			lock (m_Completed)
				m_Completed.Enqueue(() => callback(response));
		});
	}
}
