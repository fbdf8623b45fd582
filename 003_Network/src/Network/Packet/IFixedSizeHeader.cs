using System;

namespace OwlLibForUnity.Network.Packet
{
    /// <summary>
    /// 고정된 사이즈를 가지는 Header 객체의 인터페이스 
    /// </summary>
    public interface IFixedSizeHeader
    {
        /// <summary>
        /// 고정된 사이즈를 갖는 PacketID
        /// </summary>
        Int32 PacketID { get; }

        /// <summary>
        /// 고정된 사이즈를 갖는 PacketSize
        /// </summary>
        Int32 PacketSize { get; set; }

        /// <summary>
        /// 고정된 한 Header 의 사이즈
        /// </summary>
        Int32 HeaderSize { get; }

        /// <summary>
        /// 1 바이트로 고정된 암호화 타입
        /// </summary>
        Byte EncriptType { get; }

        /// <summary>
        /// 1 바이트로 고정된 암호화 키
        /// </summary>
        Byte EntriptKey { get; }
    }
}
