/*
 * Reply to queuing a resource item for production in a factory, serialized by protobuf-net.
 * Besides the result code and transaction serial, it identifies the storage slot key, the factory
 * and the item being made. It lists the resource items used and the item records after use, and it
 * reports the total and remaining make time as TimeSpan values. The two list properties create
 * their lists on first read, and packet_id gives the message number.
 */
namespace VELROVIK.ClientServerPacket.ToClient
{
    using System;
    using System.Collections.Generic;
    using VELROVIK.ShareDataFormat;
    using OwlLibForUnity.Network;
    using ProtoBuf;

    [ProtoContract]
    public struct FactoryMakeItemRegistResponse : IToClientWithUser, IToClientPacketData, IPacketData
    {
        [ProtoMember(3)]
        public int FactoryMapStorageSlotKey;
        [ProtoMember(4)]
        public int FactoryId;
        [ProtoMember(5)]
        public int MakeResourceItemId;
        /// <summary>
        /// Both durations are TimeSpan.Zero in a default-constructed reply.
        /// </summary>
        [ProtoMember(8)]
        public TimeSpan MakeTime;
        [ProtoMember(9)]
        public TimeSpan MakeLeftTime;
        private List<UserItem> m_UsedResourceItemList;
        private List<UserItem> m_ChangedResourceItemList;
        private int m_ResultNumber;
        private long m_TransactionSerial;
        [ProtoMember(1)]
        public int ResultNumber
        {
            get
            {
                return this.m_ResultNumber;
            }
            set
            {
                this.m_ResultNumber = value;
            }
        }
        [ProtoMember(2)]
        public long TransactionSerial
        {
            get
            {
                return this.m_TransactionSerial;
            }
            set
            {
                this.m_TransactionSerial = value;
            }
        }
        [ProtoMember(6)]
        public List<UserItem> UsedResourceItemList
        {
            get
            {
                List<UserItem> list;
                // Returns the stored list if there is one; otherwise it stores a new empty list
                // and returns that. Because this is a struct, the new list is stored only in the
                // instance the getter runs on, so reading through a copy leaves the original field
                // null.
                if ((list = this.m_UsedResourceItemList) != null)
                {
                    return list;
                }
                return (this.m_UsedResourceItemList = new List<UserItem>());
            }
            // Null may be assigned here, and the next get then supplies a new empty list.
            set
            {
                this.m_UsedResourceItemList = value;
            }
        }
        [ProtoMember(7)]
        public List<UserItem> ChangedResourceItemList
        {
            get
            {
                List<UserItem> list;
                if ((list = this.m_ChangedResourceItemList) != null)
                {
                    return list;
                }
                return (this.m_ChangedResourceItemList = new List<UserItem>());
            }
            set
            {
                this.m_ChangedResourceItemList = value;
            }
        }
        public int packet_id
        {
            get
            {
                return 0x37;
            }
        }
        public enum Result
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 1,
            INVALID_INPUT_PARAMETER = 2,
            STATIC_GAME_DATA_INVALID = 0x2bd,
            USER_GAME_DATA_MISMATCH = 0x1450,
            BUILD_NOT_COMPLETE = 0x14e6,
            FACTORY_MAKE_RESOURCE_QUEUE_ALREADY_FULL = 0x16db,
            RESOURCE_ITEM_INVALID_ID = 0x15b1,
            RESOURCE_ITEM_NOT_ENOUGH = 0x15b2,
            FACTORY_INVALID_ID = 0x1676,
            FACTORY_NOT_EXIST = 0x1678,
            CONDITION_INVALID = 0x1389
        }
    }
}
