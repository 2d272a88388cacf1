using MeltaRel.OTI;

namespace MeltaRel.RemoteDisplay.Internal
{
    /// <summary>
    /// Sends key presses by name, for example "key ENTER", using the names from the OTI scancode
    /// table.
    /// </summary>
    public class OTIKeySend : OTISend
    {
        KeyOTIScancodeTable m_KeyCodeTable;
        private string m_KeyName;
        OTIClient m_OTIClient;

        public OTIKeySend(OTIClient OTI_Client)
        {
            m_OTIClient = OTI_Client;
            m_KeyCodeTable = new KeyOTIScancodeTable();
        }

        /// <summary>
        /// Sends the name of a key through OTI.
        /// </summary>
        /// <param name="keyId">The key that needs to be pressed.</param>
        public override void Send(KeyId keyId)
        {
            // With no client the key is dropped silently. The connection state is not checked
            // here, unlike in OTIScancodeSend.
            if (m_OTIClient != null)
            {
                Key key = m_KeyCodeTable.KeyIdToKey(keyId);
                m_KeyName = key.getKeyName();
                m_OTIClient.SendCommand("key " + m_KeyName, 100);
            }
        }
    }
}
