using MeltaRel.OTI;
using MeltaRel.Common;

namespace MeltaRel.RemoteDisplay.Internal
{
    /// <summary>
    /// Sends key presses as numeric scancodes through an OTIClient created in graphics mode over
    /// the given connection.
    /// </summary>
    public class OTIScancodeSend : OTISend
    {
        Connection m_Connection;
        KeyOTIScancodeTable m_ScanCodeTable;
        int m_ScanCode;
        OTIClient m_OTIClient;

        public OTIScancodeSend(Connection connection)
        {
            m_Connection = connection;
            m_ScanCodeTable = new KeyOTIScancodeTable();
            m_OTIClient = new OTIClient(OTIClient.Mode.GraphicsMode, m_Connection);
        }

        /// <summary>
        /// Sends the scancode of a key through OTI.
        /// </summary>
        /// <param name="keyId">The key that needs to be pressed.</param>
        public override void Send(KeyId keyId)
        {
            // Only if connection is up.
            if (m_Connection.IsConnected())
            {
                Key key = m_ScanCodeTable.KeyIdToKey(keyId);
                m_ScanCode = key.getKeyCode();
                // Sends the command text "scancode" followed by the code, for example "scancode
                // 16" for VK_SOFT2. The argument 100 is passed to SendCommand as given.
                m_OTIClient.SendCommand("scancode " + m_ScanCode, 100);
            }
        }
    }
}
