/*
 * Binds one data type and its handler behind the header-only IPacketParserObject interface. A
 * caller can then dispatch packets without knowing their data type. Each Parse builds a fresh
 * PacketWrapper, deserializes into it and passes it to the handler synchronously.
 */
using System.IO;
using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.Network
{
    public sealed class PacketParserObject<HEADER_TYPE, DATA_TYPE> : IPacketParserObject<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader
    {
        readonly PacketHandler<HEADER_TYPE, DATA_TYPE> m_Handler;

        public PacketParserObject(PacketHandler<HEADER_TYPE, DATA_TYPE> handler)
        {
            m_Handler = handler;
        }

        /// <summary>
        /// Here the stream must start at a header, which this overload reads before the data.
        /// </summary>
        public void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            PacketWrapper<HEADER_TYPE, DATA_TYPE> wrap = new PacketWrapper<HEADER_TYPE, DATA_TYPE>();
            wrap.Deserialize(serializer, stream);

            // The handler runs on the caller's thread. Any exception it throws goes back up
            // through Parse.
            m_Handler.Invoke(wrap);
        }

        /// <summary>
        /// Here the header has already been read, and the stream must sit at the start of the data.
        /// </summary>
        public void Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            PacketWrapper<HEADER_TYPE, DATA_TYPE> wrap = new PacketWrapper<HEADER_TYPE, DATA_TYPE>();
            wrap.Deserialize(dataSerializer, header, stream);

            m_Handler.Invoke(wrap);
        }
    }
}
