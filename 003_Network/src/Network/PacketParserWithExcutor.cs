/*
 * Routes decoded packets to handlers by packet id. Regist builds a throwaway DATA_TYPE only to
 * read its packet_id, wraps the handler in a PacketParserObject, and stores it in a table keyed by
 * that id. Parse looks up the id, given directly or read from the header, and hands the stream to
 * the stored object. It returns false when no handler is registered for that id.
 */
using System.Collections.Generic;
using System.IO;
using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.Network
{
    public sealed class PacketParserWithExcutor<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader
    {
        /// <summary>
        /// Holds one parser object per packet id; registering the same id again replaces the
        /// earlier entry.
        /// </summary>
        Dictionary<int, IPacketParserObject<HEADER_TYPE>> m_PacketParserTable;

        public PacketParserWithExcutor()
        {
            m_PacketParserTable = new Dictionary<int, IPacketParserObject<HEADER_TYPE>>();
        }

        public void Regist<DATA_TYPE>(PacketHandler<HEADER_TYPE, DATA_TYPE> handle)
            where DATA_TYPE : IPacketData, new()
        {
            // The instance exists only to read packet_id, so DATA_TYPE's parameterless constructor
            // must set the id that incoming packets will carry.
            DATA_TYPE data = new DATA_TYPE();
            Regist(data.packet_id, handle);
        }

        void Regist<DATA_TYPE>(int packetId, PacketHandler<HEADER_TYPE, DATA_TYPE> handle)
            where DATA_TYPE : IPacketData
        {
            // Removing first lets the following Add succeed on re-registration, because
            // Dictionary.Add throws on a duplicate key.
            if (m_PacketParserTable.ContainsKey(packetId))
                m_PacketParserTable.Remove(packetId);

            PacketParserObject<HEADER_TYPE, DATA_TYPE> po = new PacketParserObject<HEADER_TYPE, DATA_TYPE>(handle);
            m_PacketParserTable.Add(packetId, po);
        }

        public bool UnRegist<DATA_TYPE>() where DATA_TYPE : IPacketData, new()
        {
            DATA_TYPE data = new DATA_TYPE();
            return UnRegist<DATA_TYPE>(data.packet_id);
        }

        bool UnRegist<DATA>(int packetId)
            where DATA : IPacketData
        {
            // An id that was never registered gives false instead of an exception.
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
            // True means only that a handler was found; the work done on the stream is up to the
            // parser object's own Parse.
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
            // The header must be non-null, because its PacketID is read to choose the table entry.
            if (m_PacketParserTable.TryGetValue(header.PacketID, out packetParserObject))
            {
                packetParserObject.Parse(dataSerializer, header, stream);
                return true;
            }

            return false;
        }
    }
}
