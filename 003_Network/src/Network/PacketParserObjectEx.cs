/*
 * Reads bytes from a stream into a new PACKET_TYPE that deserializes itself, then passes it to the
 * handler given at construction. The two Parse overloads differ only in whether the header is
 * still in the stream or was already read by the caller.
 */
using System.IO;
using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.Network
{
    public sealed class PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>
        : IPacketParserObject<HEADER_TYPE>
        where PACKET_TYPE : PacketWrapper<HEADER_TYPE, DATA_TYPE>, new()
        where HEADER_TYPE : class, IFixedSizeHeader
    {
        public delegate void PacketHandler(PACKET_TYPE packet);

        readonly PacketHandler m_Handler;

        public PacketParserObjectEx(PacketHandler handler)
        {
            m_Handler = handler;
        }

        public void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            // A fresh packet is made on every call, so the handler can keep it without a later
            // parse overwriting it.
            PACKET_TYPE wrap = new PACKET_TYPE();
            wrap.Deserialize(serializer, stream);

            m_Handler.Invoke(wrap);
        }

        public void Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            PACKET_TYPE wrap = new PACKET_TYPE();
            wrap.Deserialize(dataSerializer, header, stream);

            m_Handler.Invoke(wrap);
        }
    }
}
