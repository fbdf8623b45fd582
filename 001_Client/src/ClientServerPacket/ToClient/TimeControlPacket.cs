/*
 * Declares the protobuf reply to opening a sudden event. It has a constant packet_id of 132, the
 * result and serial at tags 1 and 2, and the opened event's id at tag 3.
 */
using ProtoBuf;
namespace VELROVIK.ClientServerPacket.ToClient
{
	[ProtoContract]
	public struct SuddenEventOpenResponse :
		IToClientWithUser,
		IToClientPacketData,
		OwlLibForUnity.Network.IPacketData
	{
		#region IPacketData멤버

		public int packet_id
		{
			get { return 132; }
		}

		public enum Result
		{
			SUCCESS						= 0,
			UNKOWN_FAILED				= 1,
			INVALID_INPUT_PARAMETER		= 2,
			CONDITION_INVALID			= 5001,		//현재 이벤트의 조건이 자격 미달.
			SUDDEN_EVENT_NOT_COMPLETE_PRECEDE_QUEST = 6652,		//돌발 이벤트의 선행 퀘스트가 완료되지 않았습니다.
		}

		[ProtoMember(1)]
		public int ResultNumber { get; set; }

		[ProtoMember(2)]
		public long TransactionSerial { get; set; }

		[ProtoMember(3)]
		public int EventOpenId;
		#endregion IPacketData멤버

		/// <summary>
		/// Constant true with no tag, so it is never serialized with the reply.
		/// </summary>
		public bool IsTransactionable { get { return true; } }
	}
}
