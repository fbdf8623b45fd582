/*
 * Moves protobuf data between a TypeModel's ProtoReader or ProtoWriter and a RuntimeTypeModel
 * through a MemoryStream. Write serializes with the runtime model and copies the fields into dest;
 * Read copies the fields of source into a buffer that the runtime model then deserializes.
 */
using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>Root-level bridge between a TypeModel's reader/writer and a RuntimeTypeModel (nested members are encoded by the runtime model).</summary>
static class PbBridge
{
	public static void Write(RuntimeTypeModel model, object value, ProtoWriter dest)
	{
		MemoryStream ms = new MemoryStream();
		model.Serialize(ms, value);
		ms.Position = 0;
		using (ProtoReader reader = ProtoReader.Create(ms, model, null, -1)) Copy(reader, dest);
	}

	public static object Read(RuntimeTypeModel model, Type type, object value, ProtoReader source)
	{
		MemoryStream ms = new MemoryStream();
		// Close flushes the writer into ms before the stream is rewound and read.
		using (ProtoWriter writer = ProtoWriter.Create(ms, model, null)) { Copy(source, writer); writer.Close(); }
		ms.Position = 0;
		return model.Deserialize(ms, value, type);
	}

	static void Copy(ProtoReader reader, ProtoWriter writer)
	{
		int field;
		// Zero marks the end of the message. Varint and fixed values pass as raw integers and
		// length-delimited fields as raw bytes, so nested messages go through unparsed; groups
		// throw.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			WireType wireType = reader.WireType;
			ProtoWriter.WriteFieldHeader(field, wireType, writer);
			switch (wireType)
			{
				case WireType.Variant: case WireType.Fixed64: ProtoWriter.WriteUInt64(reader.ReadUInt64(), writer); break;
				case WireType.Fixed32: ProtoWriter.WriteUInt32(reader.ReadUInt32(), writer); break;
				case WireType.String: ProtoWriter.WriteBytes(ProtoReader.AppendBytes(null, reader), writer); break;
				default: throw new NotSupportedException(wireType.ToString());
			}
		}
	}
}
