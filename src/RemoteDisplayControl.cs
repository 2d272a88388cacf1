/*
 * Runs a session with an instrument over two connections. Start opens only the SCPI connection.
 * When that connects, the handler asks the instrument to enable remote display on the display
 * port, closes the SCPI connection, and opens the display connection. The display connection's
 * connected handler starts the screen receiver and the key transmitter. Key presses go over the
 * display connection unless a BSP connection was supplied, in which case they go through an OTI
 * client in pass-through mode. Each internal handler first calls the optional public delegate of
 * the same kind.
 */
using System.Windows.Forms;

namespace MeltaRel.RemoteDisplay
{
	public class RemoteDisplayControl
	{
		public enum InstrumentType
		{
			/// <summary>
			/// Unknown is listed first, so it is the enum's default value.
			/// </summary>
			Unknown,
			Fsh,
			Zvh,
			Eth,
			pr100,
			em100,
		}

		/// <summary>
		/// use constructor with no bspConnection
		/// </summary> 
		public RemoteDisplayControl(InstrumentType instrumentType, string ip, int scpiPort, int displayPort): this(instrumentType,ip, scpiPort, displayPort, null) 
		{}

		public RemoteDisplayControl(InstrumentType instrumentType, string ip, int scpiPort, int displayPort, Common.Connection bspConnection)
		{
			m_instrumentType = instrumentType;
			m_Ip = ip;
			m_SCPIPort = scpiPort;
			m_RemoteDisplayPort = displayPort;

			m_BspConnection = bspConnection;

			// The connections are only created here. Nothing connects until Start is called.
			m_SCPIConnection = new Common.Connection(m_Ip, m_SCPIPort);
			m_SCPIConnection.OnConnected+=OnSCPIConnected_Internal;
			m_SCPIConnection.OnDisconnected+=OnSCPIDisconnected_Internal;
			m_SCPIConnection.OnConnecting+=OnSCPIConnecting_Internal;
			m_SCPIClient = new SCPI.SCPIClient(m_SCPIConnection);

			m_RemoteDisplayConnection = new Common.Connection(m_Ip, m_RemoteDisplayPort);
			m_RemoteDisplayConnection.OnConnected+=OnRemoteDisplayConnected_Internal;
			m_RemoteDisplayConnection.OnDisconnected+=OnRemoteDisplayDisconnected_Internal;
			m_RemoteDisplayConnection.OnConnecting+=OnRemoteDisplayConnecting_Internal;
			m_RemoteDisplayReceiver = new ScreenReceiver(m_RemoteDisplayConnection);

			//how to send keypresses depends if there is a BSP-connnection or not
			if (bspConnection == null)
			{
				m_KeyTransmitter = new KeyTransmitter(new Internal.CerdispSend(m_RemoteDisplayConnection));
			}
			else
			{
				OTI.OTIClient OTIClient = new OTI.OTIClient(OTI.OTIClient.Mode.PassThruMode, m_BspConnection);
				m_KeyTransmitter = new KeyTransmitter(new Internal.OTIKeySend(OTIClient));
			}
		}
		public ScreenReceiver ScreenReceiver {get {return m_RemoteDisplayReceiver;}}
		public KeyTransmitter KeyTransmitter {get {return m_KeyTransmitter;}}
		public string IP {get {return m_Ip;}}
		public int SCPIPort {get {return m_SCPIPort;}}
		public int RemoteDisplayPort {get {return m_RemoteDisplayPort;}}
		/// <summary>
		/// Each callback is a single delegate, so setting it replaces the previous handler. Null is
		/// allowed because every internal handler checks for it.
		/// </summary>
		public Common.Connection.OnConnectedEvent OnSCPIConnected {get{return m_OnSCPIConnected;}set{m_OnSCPIConnected=value;}}
		public Common.Connection.OnDisconnectedEvent OnSCPIDisconnected {get{return m_OnSCPIDisconnected;}set{m_OnSCPIDisconnected=value;}}
		public Common.Connection.OnConnectingEvent OnSCPIConnecting {get{return m_OnSCPIConnecting;}set{m_OnSCPIConnecting=value;}}
		public Common.Connection.OnConnectedEvent OnRemoteDisplayConnected {get{return m_OnRemoteDisplayConnected;}set{m_OnRemoteDisplayConnected=value;}}
		public Common.Connection.OnDisconnectedEvent OnRemoteDisplayDisconnected {get{return m_OnRemoteDisplayDisconnected;}set{m_OnRemoteDisplayDisconnected=value;}}
		public Common.Connection.OnConnectingEvent OnRemoteDisplayConnecting {get{return m_OnRemoteDisplayConnecting;}set{m_OnRemoteDisplayConnecting=value;}}
		public InstrumentType Instrument
		{
			get { return m_instrumentType; }
			set { m_instrumentType = value; }
		}

		public void Start()
		{
			m_SCPIConnection.Connect();
		}

		public void Stop()
		{
			// Both connections are closed, each with a 5000 ms timeout, before the receiver and
			// the transmitter are stopped.
			m_SCPIConnection.Disconnect(5000);
			m_RemoteDisplayConnection.Disconnect(5000);
			m_RemoteDisplayReceiver.Stop();
			m_KeyTransmitter.Stop();
		}

		private void OnRemoteDisplayConnected_Internal(Common.Connection connection)
		{
			// The public callback runs before the receiver and the transmitter start.
			if (OnRemoteDisplayConnected != null)
				OnRemoteDisplayConnected(m_RemoteDisplayConnection);
			m_RemoteDisplayReceiver.Start();
			m_KeyTransmitter.Start();
		}

		private void OnRemoteDisplayDisconnected_Internal(Common.Connection connection)
		{
			if (OnRemoteDisplayDisconnected != null)
				OnRemoteDisplayDisconnected(m_RemoteDisplayConnection);

		}
		private void OnRemoteDisplayConnecting_Internal(Common.Connection connection)
		{
			if (OnRemoteDisplayConnecting != null)
				OnRemoteDisplayConnecting(m_RemoteDisplayConnection);
		}
		private void OnSCPIConnecting_Internal(Common.Connection connection)
		{
			if (OnSCPIConnecting != null)
				OnSCPIConnecting(m_SCPIConnection);
		}

		private void OnSCPIConnected_Internal(Common.Connection connection)
		{
			if (OnSCPIConnected != null)
				OnSCPIConnected(m_SCPIConnection);

			try
			{
				// With display port 5000 this sends "SYSTem:REMote:DISPlay 5000", waiting up to
				// 3000 ms.
				m_SCPIClient.SendCommand("SYSTem:REMote:DISPlay " + m_RemoteDisplayPort,3000);
			}
			catch (SCPI.Exceptions.SCPIError) // Remote display feature is not supported.
			{
				if (m_BspConnection == null) //only show error when using RD without BSP
					MessageBox.Show("The remote display feature is not supported on this device.");
			}

			// Only SCPIError is caught. Any other exception from SendCommand skips the disconnect
			// and the display connect that follow.
			m_SCPIConnection.Disconnect(100); // 100 ms timeout.
			// This connect runs even when the command failed with SCPIError, which matters when a
			// BSP connection carries the keys.
			m_RemoteDisplayConnection.Connect();
		}

		private void OnSCPIDisconnected_Internal(Common.Connection connection)
		{
			if (OnSCPIDisconnected != null)
				OnSCPIDisconnected(m_SCPIConnection);
		}

		private string m_Ip;
		private int m_SCPIPort;
		private int m_RemoteDisplayPort;
		private InstrumentType m_instrumentType;

		private Common.Connection m_SCPIConnection;
		private Common.Connection m_BspConnection;
		private Common.Connection m_RemoteDisplayConnection;
		private SCPI.SCPIClient m_SCPIClient;
		private	ScreenReceiver m_RemoteDisplayReceiver;
		private KeyTransmitter m_KeyTransmitter;
		private Common.Connection.OnConnectedEvent m_OnSCPIConnected;
		private Common.Connection.OnDisconnectedEvent m_OnSCPIDisconnected;
		private Common.Connection.OnConnectingEvent m_OnSCPIConnecting;
		
		private Common.Connection.OnConnectedEvent m_OnRemoteDisplayConnected;
		private Common.Connection.OnDisconnectedEvent m_OnRemoteDisplayDisconnected;
		private Common.Connection.OnConnectingEvent m_OnRemoteDisplayConnecting;
	}
}
