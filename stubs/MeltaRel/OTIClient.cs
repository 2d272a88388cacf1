// Stand-in for the maker's MeltaRel.OTI library: sends OTI commands as lines on a connection.
using System.Text;

using MeltaRel.Common;

namespace MeltaRel.OTI
{
    public class OTIClient
    {
        public enum Mode
        {
            PassThruMode,
            GraphicsMode
        }

        private Mode m_Mode;
        private Connection m_Connection;

        public OTIClient(Mode mode, Connection connection)
        {
            m_Mode = mode;
            m_Connection = connection;
        }

        public void SendCommand(string command, int timeoutMs)
        {
            byte[] data = Encoding.ASCII.GetBytes(command + "\n");
            m_Connection.Stream.WriteTimeout = timeoutMs;
            m_Connection.Stream.Write(data, 0, data.Length);
        }
    }
}
