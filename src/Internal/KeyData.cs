/*
 * Turns a key id into a four-byte record: the value 0x8000, then the looked-up key's scan code
 * value.
 */
using System.IO;

namespace MeltaRel.RemoteDisplay.Internal
{


internal class KeyData
{
	public KeyData(KeyId key)
	{
		m_key = key;
	}

	public void Send(BinaryWriter writer)
	{
		var key = KeyTable.KeyIdToKey(m_key);
		ushort[] data = new ushort[2] { 0x8000, key.scanCodeToUShort() };
		writer.Write(data[0]);
		writer.Write(data[1]);
	}

	private KeyId m_key;
}
}
