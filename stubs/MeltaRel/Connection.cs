// Stand-in for the maker's MeltaRel.Common library: a TCP client connection. Connect returns at
// once and connects on a background thread, raising OnConnected there, or OnDisconnected when the
// connection fails.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace MeltaRel.Common
{
    public class Connection
    {
        public delegate void OnConnectedEvent(Connection connection);
        public delegate void OnDisconnectedEvent(Connection connection);
        public delegate void OnConnectingEvent(Connection connection);

        public event OnConnectedEvent OnConnected;
        public event OnDisconnectedEvent OnDisconnected;
        public event OnConnectingEvent OnConnecting;

        private string m_Ip;
        private int m_Port;
        private TcpClient m_Client;
        private NetworkStream m_Stream;
        private Thread m_ConnectThread;
        private readonly object m_Lock = new object();

        public Connection(string ip, int port)
        {
            m_Ip = ip;
            m_Port = port;
        }

        public Stream Stream
        {
            get { return m_Stream; }
        }

        public bool IsConnected()
        {
            TcpClient client = m_Client;
            return m_Stream != null && client != null && client.Connected;
        }

        public void Connect()
        {
            TcpClient client = new TcpClient();
            lock (m_Lock)
            {
                m_Client = client;
                m_Stream = null;
            }
            if (OnConnecting != null)
                OnConnecting(this);

            m_ConnectThread = new Thread(() => ConnectThread(client));
            m_ConnectThread.IsBackground = true;
            m_ConnectThread.Start();
        }

        /// <summary>
        /// Closes the socket, so blocked reads end, and waits no longer than timeoutMs for a
        /// connect still under way.
        /// </summary>
        public void Disconnect(int timeoutMs)
        {
            TcpClient client;
            lock (m_Lock)
            {
                client = m_Client;
                m_Client = null;
                m_Stream = null;
            }
            if (client == null)
                return;

            client.Close();
            Thread connectThread = m_ConnectThread;
            if (connectThread != null && connectThread != Thread.CurrentThread)
                connectThread.Join(timeoutMs);
            if (OnDisconnected != null)
                OnDisconnected(this);
        }

        private void ConnectThread(TcpClient client)
        {
            try
            {
                client.Connect(m_Ip, m_Port);
            }
            catch (Exception)
            {
                // Unless Disconnect already closed it and told the subscribers.
                if (m_Client == client)
                    Disconnect(0);
                return;
            }
            lock (m_Lock)
            {
                if (m_Client != client)
                    return;
                m_Stream = client.GetStream();
            }
            if (OnConnected != null)
                OnConnected(this);
        }
    }
}
