using System;
using System.IO;

namespace OwlLibForUnity.Network.Packet
{
    /// <summary>
    /// 고정된 사이즈를 가지는 헤더 객체에 대한 Serialize 와 Deserialize 를 수행해주는 인터페이스
    /// </summary>
    public interface IHeaderSerializer<HEADER_TYPE> where HEADER_TYPE : class, IFixedSizeHeader
    {
        /// <summary>
        /// 고정된 헤더 사이즈
        /// </summary>
        Int32 HeaderSize { get; }

        /// <summary>
        /// Header Serialize 래핑을 수행
        /// </summary>
        void Serialize(MemoryStream stream, HEADER_TYPE header);

        /// <summary>
        /// Head Deserialize 래핑을 수행
        /// </summary>
        HEADER_TYPE Deserialize(MemoryStream stream);

        /// <summary>
        /// Head Deserialize 래핑을 수행
        /// </summary>
        void Deserialize(MemoryStream stream, ref HEADER_TYPE header);
    }
}
