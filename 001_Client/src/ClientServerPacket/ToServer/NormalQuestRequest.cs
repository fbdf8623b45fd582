/*
 * Declares the three user requests for a normal quest, with packet_ids 68, 69 and 70: accept,
 * report one condition's state, and complete. Accept and complete share an identical ten-tag
 * layout and differ only in packet_id.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELROVIK.ShareDataFormat;

namespace VELROVIK.ClientServerPacket.ToServer
{
    /// <summary>통상 퀘스트 수락</summary>
    [ProtoContract()]
    public struct NormalQuestAcceptRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        /// <summary>
        /// QuestId, HouseId and HouseMapStorageSlotKey are sent together here and in the complete
        /// request, while the condition update sends only QuestId.
        /// </summary>
        [ProtoMember(4)]public Int32 QuestId;
        [ProtoMember(5)]public Int32 HouseId;
        [ProtoMember(6)]public Int32 HouseMapStorageSlotKey;
        [ProtoMember(7)]public Int32 CurrentCoin;
        [ProtoMember(8)]public Int32 CurrentCash;
        /// <summary>
        /// Both list fields are null in a new struct, and a struct copy shares them rather than
        /// duplicating them.
        /// </summary>
        [ProtoMember(9)]public List<UserStorageSlotGroup<UserStorageSlot>> ConditionStorageSlotGroupList;
        [ProtoMember(10)]public List<UserStorageSlot> AcquireRewardStorageSlotList;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 68; } }
    }

    /// <summary>통상 퀘스트 조건 갱신</summary>
    [ProtoContract()]
    public struct NormalQuestConditionUpdateRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 QuestId;
        /// <summary>
        /// The update names one condition by its index and sends its state as a bare Int32, with no
        /// coin or cash values.
        /// </summary>
        [ProtoMember(5)]public Int32 CompleteConditionIndex;
        [ProtoMember(6)]public Int32 CompleteConditionState;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 69; } }
    }

    /// <summary>통상 퀘스트 완료</summary>
    [ProtoContract()]
    public struct NormalQuestCompleteRequest : IToServerWithUser
    {
        [ProtoMember(1)]public Int64 TransactionSerial { get; set; }
        [ProtoMember(2)]public Int64 UserKey { get; set; }
        [ProtoMember(3)]public String UserToken { get; set; }
        [ProtoMember(4)]public Int32 QuestId;
        [ProtoMember(5)]public Int32 HouseId;
        [ProtoMember(6)]public Int32 HouseMapStorageSlotKey;
        [ProtoMember(7)]public Int32 CurrentCoin;
        [ProtoMember(8)]public Int32 CurrentCash;
        /// <summary>
        /// These are the same tags and types as in the accept request, so the body alone cannot
        /// show which step is meant, and packet_id 70 does.
        /// </summary>
        [ProtoMember(9)]public List<UserStorageSlotGroup<UserStorageSlot>> ConditionStorageSlotGroupList;
        [ProtoMember(10)]public List<UserStorageSlot> AcquireRewardStorageSlotList;

        public bool IsTransactionable { get { return true; } }
        public Int32 packet_id { get { return 70; } }
    }
}
