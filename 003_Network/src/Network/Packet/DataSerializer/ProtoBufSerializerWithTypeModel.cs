/*
 * Adapts a protobuf-net TypeModel to IDataSerializer, so packet data is written and read with a
 * prebuilt model. Protobuf messages carry no length of their own, so reading consumes everything
 * left in the stream. The stream must therefore hold exactly one packet's data after the header.
 */
using System.IO;
using ProtoBuf.Meta;

namespace OwlLibForUnity.Network.Packet.DataSerializer
{
    /// <summary>
    /// protobuf-net TypeModel 로 Data 를 Serialize / Deserialize (Deserialize 는 stream 의 끝까지 읽음)
    /// </summary>
    public sealed class ProtoBufSerializerWithTypeModel : IDataSerializer
    {
        readonly TypeModel m_Model;

        public ProtoBufSerializerWithTypeModel(TypeModel model)
        {
            m_Model = model;
        }

        public bool IsSerializable<DATA_TYPE>()
        {
            // This is false for types the model cannot handle. Callers can check it before
            // Serialize throws.
            return m_Model.CanSerialize(typeof(DATA_TYPE));
        }

        public void Serialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            m_Model.Serialize(stream, data);
        }

        public DATA_TYPE Deserialize<DATA_TYPE>(MemoryStream stream)
        {
            // Passing null as the existing value makes protobuf-net create a new instance of
            // DATA_TYPE.
            return (DATA_TYPE)m_Model.Deserialize(stream, null, typeof(DATA_TYPE));
        }

        public void Deserialize<DATA_TYPE>(MemoryStream stream, ref DATA_TYPE data)
        {
            // Passing the current value makes protobuf-net merge the read fields into it. Fields
            // that are missing from the stream keep their old values.
            data = (DATA_TYPE)m_Model.Deserialize(stream, data, typeof(DATA_TYPE));
        }
    }
}
