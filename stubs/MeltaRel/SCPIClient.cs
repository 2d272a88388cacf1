// Stand-in for the maker's MeltaRel.SCPI library: sends SCPI commands as lines and checks the
// instrument's error queue after each one.
using System;
using System.IO;
using System.Text;

using MeltaRel.Common;

namespace MeltaRel.SCPI.Exceptions
{
    public class SCPIError : Exception
    {
        public SCPIError(string message)
            : base(message)
        {
        }
    }
}

namespace MeltaRel.SCPI
{
    public class SCPIClient
    {
        private Connection m_Connection;

        public SCPIClient(Connection connection)
        {
            m_Connection = connection;
        }

        /// <summary>
        /// Writes the command, then asks SYSTem:ERRor? and reads the answer within timeoutMs. An
        /// answer whose code is not 0 throws SCPIError with that answer.
        /// </summary>
        public void SendCommand(string command, int timeoutMs)
        {
            Stream stream = m_Connection.Stream;
            if (stream == null)
                throw new IOException("Not connected.");

            byte[] data = Encoding.ASCII.GetBytes(command + "\nSYSTem:ERRor?\n");
            stream.Write(data, 0, data.Length);

            stream.ReadTimeout = timeoutMs;
            StringBuilder answer = new StringBuilder();
            for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
            {
                if (b < 0)
                    throw new IOException("Connection closed.");
                answer.Append((char)b);
            }

            string error = answer.ToString().Trim();
            int comma = error.IndexOf(',');
            if (error.Substring(0, comma < 0 ? error.Length : comma).Trim() != "0")
                throw new Exceptions.SCPIError(error);
        }
    }
}
