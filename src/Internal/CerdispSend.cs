/*
 * Sends a key press over the connection's stream as two 16-bit values: the fixed word 0x8000, then
 * the key's scan code looked up in KeyCerdispTable. When not connected, the key is dropped without
 * error. A write failure is shown in a message box and then rethrown to the caller.
 */
using MeltaRel.Common;
using MeltaRel.RemoteDisplay.GUI;
using System;
using System.IO;

namespace MeltaRel.RemoteDisplay.Internal
{
    /// <summary>
    /// CERDISP key sending protocol
    /// </summary>
    public class CerdispSend : IKeySendMethod
    {
        Connection m_Connection;
        KeyCerdispTable m_KeyCerdispTable;

        public CerdispSend(Connection connection)
        {
            m_Connection = connection;
            m_KeyCerdispTable = new KeyCerdispTable();
        }

        public void Send(KeyId keyId)
        {
            if (m_Connection.IsConnected())
            {
                try
                {
                    BinaryWriter writer = new BinaryWriter(m_Connection.Stream);
                    Key key = m_KeyCerdispTable.KeyIdToKey(keyId);
                    ushort[] keyData = new ushort[2] { 0x8000, key.scanCodeToUShort() };
                    // BinaryWriter writes each ushort as 2 little-endian bytes, so every key costs
                    // 4 bytes on the stream.
                    writer.Write(keyData[0]);
                    writer.Write(keyData[1]);
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.Message);
                    throw;
                }
            }
        }
    }
}
