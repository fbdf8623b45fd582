using System;

namespace OwlLibForUnity.Network
{
    /// <summary>
    /// Packet 으로 외부로 통신하기 위해서 처리하기 위한 Data Interface
    /// </summary>
    public interface IPacketData
    {
        Int32 packet_id { get; }
    }
}
