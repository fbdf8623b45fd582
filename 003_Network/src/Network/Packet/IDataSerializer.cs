using System.IO;

namespace OwlLibForUnity.Network.Packet
{
    /// <summary>
    /// 데이터에 대한 Serialize 와 Deserialize 를 수행해주는 인터페이스
    /// </summary>
    public interface IDataSerializer
    {
        bool IsSerializable<DATA_TYPE>();
        void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data);
        DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream);
        void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data);
    }
}
