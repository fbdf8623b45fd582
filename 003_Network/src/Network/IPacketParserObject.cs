using System.IO;
using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.Network
{
    /// <summary>
    /// 모든 Protocol Packet 은 IPacketBuildObject 형식의 클래스를 상속받아 구현해야 하고 패킷이 쪼개지지 않고 보냄이 보장될 경우에 대한 Parser 구현은 이것을 상속받아 구현
    /// </summary>
    public interface IPacketParserObject<HEADER_TYPE> where HEADER_TYPE : class, IFixedSizeHeader
    {
        void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream);
        void Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream);
    }
}
