/*
 * Maps each known request type to an integer key and back, building the key-to-type array once, on
 * the first Deserialize. Reads and writes both go through PbBridge with the one shared
 * RuntimeTypeModel.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

// The rest of the precompiled request model: the generated Write(T, ProtoWriter) calls go through one RuntimeTypeModel.
public sealed partial class VELROVIKClientPacketDataSerializerRequest
{
	static readonly Dictionary<Type, int> knownTypes;
	static readonly RuntimeTypeModel m_Runtime = RuntimeTypeModel.Create();
	static Type[] m_KeyToType;

	protected override int GetKeyImpl(Type type)
	{
		int key;
		// A type missing from knownTypes gets -1.
		return knownTypes.TryGetValue(type, out key) ? key : -1;
	}

	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		if (m_KeyToType == null)
		{
			Type[] types = new Type[knownTypes.Count];
			// Each key is used as an array index, so the keys must run from 0 to Count-1.
			foreach (KeyValuePair<Type, int> pair in knownTypes) types[pair.Value] = pair.Key;
			m_KeyToType = types;
		}
		return PbBridge.Read(m_Runtime, m_KeyToType[key], value, source);
	}

	static void Write<T>(T value, ProtoWriter dest)
	{
		PbBridge.Write(m_Runtime, value, dest);
	}
}
