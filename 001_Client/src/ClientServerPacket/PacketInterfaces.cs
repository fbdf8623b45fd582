/*
 * Marker interfaces group packets by direction and route. User requests to the server must expose
 * a transaction serial, user key and token as properties, while the other server-bound kinds add
 * nothing to IPacketData. Every client-bound kind exposes an Int32 ResultNumber.
 */
using System;
using OwlLibForUnity.Network;

namespace VELROVIK.ClientServerPacket
{
	namespace ToServer
	{
		/// <summary>유저 토큰으로 게임 서버에 보내는 패킷</summary>
		public interface IToServerWithUser : IPacketData
		{
			Int64 TransactionSerial { get; set; }
			Int64 UserKey { get; set; }
			String UserToken { get; set; }
		}

		/// <summary>유저 토큰 없이 보내는 시스템 패킷</summary>
		public interface IToServerWithSystem : IPacketData { }

		public interface IToServerWithUserSystem : IToServerWithSystem { }

		/// <summary>HTTP 로 보내는 패킷</summary>
		public interface IToServerWithHttp : IPacketData { }
	}

	namespace ToClient
	{
		public interface IToClientPacketData : IPacketData
		{
			Int32 ResultNumber { get; set; }
		}

		public interface IToClientWithUser : IToClientPacketData { }

		public interface IToClientWithUserSystem : IToClientPacketData { }

		public interface IToClientWithSingleVersionSystem : IToClientPacketData { }

		public interface IToClientWithHttp : IToClientPacketData { }
	}
}
