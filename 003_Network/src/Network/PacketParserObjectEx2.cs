/*
 * Builds packets without PACKET_TYPE deserializing itself. The header and a DATA_TYPE payload are
 * read with their own serializers, the creator delegate combines them into a packet, and the
 * handler receives the result.
 */
using System.IO;
using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.Network
{
    public sealed class PacketParserObjectEx2<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>
        : IPacketParserObject<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader
    {
        public delegate PACKET_TYPE PacketCreator(HEADER_TYPE header, DATA_TYPE data);
        public delegate void PacketHandler(PACKET_TYPE packet);

        readonly PacketCreator m_PacketCreator;
        readonly PacketHandler m_Handler;

        public PacketParserObjectEx2(PacketCreator packetCreator, PacketHandler handler)
        {
            m_PacketCreator = packetCreator;
            m_Handler = handler;
        }

        public void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            // The header is read first because the payload follows it in the stream. Swapping
            // these two reads would misparse both.
            HEADER_TYPE header = serializer.HeaderSerializer.Deserialize(stream);
            DATA_TYPE data = serializer.DataSerializer.Deserialize<DATA_TYPE>(stream);

            PACKET_TYPE packet = m_PacketCreator(header, data);
            m_Handler.Invoke(packet);
        }

        /// <summary>
        /// Used when the caller has already read the header, so the stream is expected to be
        /// positioned at the payload.
        /// </summary>
        public void Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            PACKET_TYPE t = m_PacketCreator(header, dataSerializer.Deserialize<DATA_TYPE>(stream));
            m_Handler.Invoke(t);
        }
    }
}
