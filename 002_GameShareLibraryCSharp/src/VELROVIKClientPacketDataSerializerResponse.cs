/*
 * A protobuf-net TypeModel that passes every contract type to one RuntimeTypeModel, shared by all
 * instances, through PbBridge. Keys are handed out per instance in order of first use, so the
 * first type asked for gets 0 and the next gets 1; a type the runtime cannot serialize gets -1.
 * Deserialize maps the key back to its type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>Model for what the server sends (responses, SystemError, UserTownInfomation): any [ProtoContract] type gets a key on first use.</summary>
public sealed class VELROVIKClientPacketDataSerializerResponse : TypeModel
{
	static readonly RuntimeTypeModel m_Runtime = RuntimeTypeModel.Create();
	readonly Dictionary<Type, int> m_Keys = new Dictionary<Type, int>();
	readonly List<Type> m_Types = new List<Type>();

	protected override int GetKeyImpl(Type type)
	{
		lock (m_Keys)
		{
			int key;
			if (m_Keys.TryGetValue(type, out key)) return key;
			if (!m_Runtime.CanSerializeContractType(type)) return -1;
			m_Keys[type] = m_Types.Count;
			m_Types.Add(type);
			return m_Types.Count - 1;
		}
	}

	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		PbBridge.Write(m_Runtime, value, dest);
	}

	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		Type type;
		lock (m_Keys) type = m_Types[key];
		return PbBridge.Read(m_Runtime, type, value, source);
	}
}
