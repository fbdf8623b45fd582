/*
 * Bundles a header serializer with a data serializer. PacketWrapper and the parser objects use
 * them together, the header first and then the data on the same stream.
 */
namespace OwlLibForUnity.Network.Packet
{
    /// <summary>
    /// Header 와 Data 의 Serializer 한 쌍
    /// </summary>
    public sealed class PacketSerializer<HEADER_TYPE> where HEADER_TYPE : class, IFixedSizeHeader
    {
        public IHeaderSerializer<HEADER_TYPE> HeaderSerializer { get; private set; }
        public IDataSerializer DataSerializer { get; private set; }

        /// <summary>
        /// Neither argument is checked for null. A null serializer only fails later, when a packet
        /// is read or written.
        /// </summary>
        public PacketSerializer(IHeaderSerializer<HEADER_TYPE> headerSerializer, IDataSerializer dataSerializer)
        {
            HeaderSerializer = headerSerializer;
            DataSerializer = dataSerializer;
        }
    }
}
