/*
 * Pairs a fixed-size header with its data object and moves both through a PacketSerializer.
 * Serialize writes the header, then the data, then goes back to rewrite the header with the real
 * total size. The Deserialize overloads either read the header themselves or take one that was
 * already read. Either way, the data is read from the rest of the stream.
 */
using System;
using System.IO;

namespace OwlLibForUnity.Network.Packet
{
    /// <summary>
    /// Header 와 Data 를 묶은 Packet 객체
    /// </summary>
    public class PacketWrapper<HEADER_TYPE, DATA_TYPE> : IPacketWrapper<HEADER_TYPE> where HEADER_TYPE : class, IFixedSizeHeader
    {
        public HEADER_TYPE Header;
        public DATA_TYPE Data;

        /// <summary>
        /// These getters throw NullReferenceException while Header is still unset.
        /// </summary>
        public Int32 PacketID { get { return Header.PacketID; } }
        public Byte EncriptType { get { return Header.EncriptType; } }
        public Byte EncriptKey { get { return Header.EntriptKey; } }

        /// <summary>
        /// Header 자리를 비워 두고 Data 를 쓴 뒤, PacketSize 를 채운 Header 를 다시 씀
        /// </summary>
        public void Serialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            long start = stream.Position;
            // This first write only reserves the header's bytes. Its PacketSize is not yet known.
            serializer.HeaderSerializer.Serialize(stream, Header);
            serializer.DataSerializer.Serialize(stream, ref Data);
            long end = stream.Position;
            // The size counts the header and the data. For example, a 10-byte header followed by
            // 22 data bytes gives 32. The cast to Int32 would overflow for payloads past 2 GB.
            Header.PacketSize = (Int32)(end - start);
            stream.Position = start;
            // Rewriting in place works only because the header has a fixed size. A longer header
            // would overwrite the start of the data.
            serializer.HeaderSerializer.Serialize(stream, Header);
            // Position is moved back to the end, so the next packet is appended after this one
            // rather than over it.
            stream.Position = end;
        }

        public void Deserialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            Header = serializer.HeaderSerializer.Deserialize(stream);
            Data = serializer.DataSerializer.Deserialize<DATA_TYPE>(stream);
        }

        /// <summary>
        /// This is for callers that have already read the header, for example to pick the data type
        /// from its PacketID. The stream must then be positioned at the data.
        /// </summary>
        public void Deserialize(IDataSerializer serializer, HEADER_TYPE header, MemoryStream stream)
        {
            Header = header;
            Data = serializer.Deserialize<DATA_TYPE>(stream);
        }
    }
}
