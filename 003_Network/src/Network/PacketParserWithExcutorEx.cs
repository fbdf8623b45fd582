/*
 * Works as the same id-keyed handler table as PacketParserWithExcutor, except that each entry is a
 * PacketParserObjectEx. That type is parameterized by a PACKET_TYPE wrapper, derived from
 * PacketWrapper over the header and data types, in addition to the data type. Handlers are the
 * nested PacketHandler delegate of that class, so the delegate signature depends on PACKET_TYPE.
 * Registration, removal and both Parse overloads behave as in the non-Ex class. Both Parse
 * overloads return false for an id with no entry.
 */
using System.Collections.Generic;
using System.IO;
using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.Network
{
    public sealed class PacketParserWithExcutorEx<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader
    {
        /// <summary>
        /// Stores entries under the non-generic IPacketParserObject interface, so packets with
        /// different wrapper and data types can share one table.
        /// </summary>
        Dictionary<int, IPacketParserObject<HEADER_TYPE>> m_PacketParserTable;

        public PacketParserWithExcutorEx()
        {
            m_PacketParserTable = new Dictionary<int, IPacketParserObject<HEADER_TYPE>>();
        }

        /// <summary>
        /// Both type arguments must be given, because the PACKET_TYPE wrapper cannot be inferred
        /// from the id alone.
        /// </summary>
        public void Regist<PACKET_TYPE, DATA_TYPE>(PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>.PacketHandler handle)
            where PACKET_TYPE : PacketWrapper<HEADER_TYPE, DATA_TYPE>, new()
            where DATA_TYPE : IPacketData, new()
        {
            // A default DATA_TYPE is created only to learn its packet_id, which its parameterless
            // constructor must set.
            DATA_TYPE data = new DATA_TYPE();
            Regist(data.packet_id, handle);
        }

        void Regist<PACKET_TYPE, DATA_TYPE>(int packetId, PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>.PacketHandler handle)
            where PACKET_TYPE : PacketWrapper<HEADER_TYPE, DATA_TYPE>, new()
            where DATA_TYPE : IPacketData
        {
            // A duplicate id is removed before the Add, so the newest handler wins instead of Add
            // throwing.
            if (m_PacketParserTable.ContainsKey(packetId))
                m_PacketParserTable.Remove(packetId);

            PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE> po =
                new PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>(handle);

            m_PacketParserTable.Add(packetId, po);
        }

        public bool UnRegist<DATA_TYPE>() where DATA_TYPE : IPacketData, new()
        {
            // Unregistering rebuilds the same default instance, so it finds the entry that Regist
            // stored for this DATA_TYPE.
            DATA_TYPE data = new DATA_TYPE();
            return UnRegist<DATA_TYPE>(data.packet_id);
        }

        bool UnRegist<DATA>(int packetId)
            where DATA : IPacketData
        {
            if (m_PacketParserTable.ContainsKey(packetId))
                return m_PacketParserTable.Remove(packetId);

            return false;
        }

        public void UnRegistAll()
        {
            m_PacketParserTable.Clear();
        }

        public bool Parse(PacketSerializer<HEADER_TYPE> serializer, int packetId, MemoryStream stream)
        {
            IPacketParserObject<HEADER_TYPE> packetParserObject;
            // Dispatch by an explicit id; the header is not consulted in this overload.
            if (m_PacketParserTable.TryGetValue(packetId, out packetParserObject))
            {
                packetParserObject.Parse(serializer, stream);
                return true;
            }

            return false;
        }

        public bool Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            IPacketParserObject<HEADER_TYPE> packetParserObject;
            // Dispatch by the header's PacketID; header must not be null.
            if (m_PacketParserTable.TryGetValue(header.PacketID, out packetParserObject))
            {
                packetParserObject.Parse(dataSerializer, header, stream);
                return true;
            }

            return false;
        }
    }
}
