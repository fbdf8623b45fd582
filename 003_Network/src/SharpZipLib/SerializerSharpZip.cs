/*
 * Inflates GZip-compressed bytes into memory and passes the result to the wrapped data serializer,
 * which reads it to the end.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.SharpZipLib
{
    /// <summary>
    /// GZip 으로 압축된 byte[] 를 풀어 내부 Serializer 로 Deserialize
    /// </summary>
    public sealed class SerializerSharpZip
    {
        readonly IDataSerializer m_Serializer;

        public SerializerSharpZip(IDataSerializer serializer)
        {
            m_Serializer = serializer;
        }

        public T ByteZipGeneric<T>(byte[] zipped)
        {
            // The whole decompressed payload is buffered before deserializing, so memory use
            // equals the unzipped size.
            MemoryStream unzipped = new MemoryStream();
            using (GZipInputStream gzip = new GZipInputStream(new MemoryStream(zipped)))
                gzip.CopyTo(unzipped);
            // CopyTo leaves the position at the end. Without rewinding, the serializer would see
            // an empty stream.
            unzipped.Position = 0;
            return m_Serializer.Deserialize<T>(unzipped);
        }
    }
}
