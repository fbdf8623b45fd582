/*
 * Defines the fixed binary packet header and its reader and writer. BinaryWriter writes
 * PacketSize, PacketID, EncriptType and EntriptKey in that order, in little-endian, taking 4 + 4 +
 * 1 + 1 = 10 bytes. Both Serialize and Deserialize start at the stream's current position.
 * Deserialize leaves the stream just after the header, where the packet data begins.
 */
using System;
using System.IO;

namespace OwlLibForUnity.Network.Packet.Headers
{
    /// <summary>
    /// 10 바이트 고정 Header (little-endian) : Int32 PacketSize(Header 포함), Int32 PacketID, Byte EncriptType(0 = 평문), Byte EncriptKey
    /// </summary>
    public sealed class PacketBinaryHeader : IFixedSizeHeader
    {
        public const Int32 SIZE = 10;

        public Int32 PacketID { get; set; }
        public Int32 PacketSize { get; set; }
        /// <summary>
        /// This is constant, so PacketWrapper can overwrite a header in place without shifting the
        /// data that follows it.
        /// </summary>
        public Int32 HeaderSize { get { return SIZE; } }
        public Byte EncriptType { get; set; }
        public Byte EntriptKey { get; set; }

        public PacketBinaryHeader()
        {
        }

        /// <summary>
        /// PacketSize is left at 0 here. It is filled in when the packet is serialized.
        /// </summary>
        public PacketBinaryHeader(Int32 packetId, Byte encriptType = 0, Byte encriptKey = 0)
        {
            PacketID = packetId;
            EncriptType = encriptType;
            EntriptKey = encriptKey;
        }
    }

    public sealed class PacketBinaryHeaderSerializer : IHeaderSerializer<PacketBinaryHeader>
    {
        public Int32 HeaderSize { get { return PacketBinaryHeader.SIZE; } }

        public void Serialize(MemoryStream stream, PacketBinaryHeader header)
        {
            // The writer is not disposed, since disposing a BinaryWriter also closes the stream,
            // which the caller goes on using.
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(header.PacketSize);
            writer.Write(header.PacketID);
            writer.Write(header.EncriptType);
            writer.Write(header.EntriptKey);
            // Flushing here makes sure all 10 bytes are in the stream before the caller moves
            // Position.
            writer.Flush();
        }

        public PacketBinaryHeader Deserialize(MemoryStream stream)
        {
            PacketBinaryHeader header = new PacketBinaryHeader();
            // This creates a new instance and lets the ref overload fill it, so both paths read in
            // the same field order.
            Deserialize(stream, ref header);
            return header;
        }

        public void Deserialize(MemoryStream stream, ref PacketBinaryHeader header)
        {
            // If fewer than 10 bytes remain, ReadInt32 or ReadByte throws EndOfStreamException
            // partway through. That leaves the header half filled.
            BinaryReader reader = new BinaryReader(stream);
            header.PacketSize = reader.ReadInt32();
            header.PacketID = reader.ReadInt32();
            header.EncriptType = reader.ReadByte();
            header.EntriptKey = reader.ReadByte();
        }
    }
}
