using System;
using System.IO;

namespace OwlLibForUnity.Network.Packet
{
    /// <summary>
    /// Packet 객체의 인터페이스
    /// </summary>
    public interface IPacketWrapper<HEADER_TYPE> where HEADER_TYPE : class, IFixedSizeHeader
    {
        /// <summary>
        /// 패킷 ID
        /// </summary>
        Int32 PacketID { get; }

        /// <summary>
        /// Header 에 정의된 암호화 타입
        /// </summary>
        Byte EncriptType { get; }

        /// <summary>
        /// Header 에 정의된 암호화 키
        /// </summary>
        Byte EncriptKey { get; }

        /// <summary>
        /// 데이터 래핑 단계에 대한 Serialize 를 수행
        /// </summary>
        void Serialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream);

        /// <summary>
        /// 데이터 래핑 단계에 대한 Deserialize 를 수행
        /// </summary>
        void Deserialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream);

        /// <summary>
        /// 데이터 래핑 단계에 대한 Deserialize 를 수행
        /// </summary>
        void Deserialize(IDataSerializer serializer, HEADER_TYPE header, MemoryStream stream);
    }
}
