/*
 * Packet bound to the 10-byte binary header; the data constructor copies the data's packet_id into
 * a fresh header, while PacketSize stays 0 until Serialize fills it.
 */
using OwlLibForUnity.Network.Packet.Headers;

namespace OwlLibForUnity.Network.Packet
{
    /// <summary>
    /// PacketBinaryHeader 를 쓰는 Packet
    /// </summary>
    public class BinaryPacket<DATA_TYPE> : PacketWrapper<PacketBinaryHeader, DATA_TYPE> where DATA_TYPE : IPacketData
    {
        /// <summary>
        /// Empty form, for Deserialize to fill in later.
        /// </summary>
        public BinaryPacket()
        {
        }

        public BinaryPacket(DATA_TYPE data)
        {
            Header = new PacketBinaryHeader(data.packet_id);
            Data = data;
        }
    }
}
