using OwlLibForUnity.Network.Packet;

namespace OwlLibForUnity.Network
{
    /// <summary>
    /// Packet 인터페이스로 구현된 클래스를 매개변수로 받아 로직을 처리하기 위한 핸들러
    /// </summary>
    public delegate void PacketHandler<HEADER_TYPE, DATA_TYPE>(PacketWrapper<HEADER_TYPE, DATA_TYPE> packet) where HEADER_TYPE : class, IFixedSizeHeader;
}
