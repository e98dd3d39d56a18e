/*
 * Keeps one working session with a panel: it opens a real-time socket and, on demand, the other
 * sockets, each either over direct TCP or through its own SSH session, whose tunnel is relayed
 * through a loopback listener. Open tears down any earlier state, opens the real-time socket and
 * sends an authentication request; the socket's response event then records the user and starts a
 * heartbeat thread and an inactivity timer. Packet events from the sockets restart those timers.
 * Request methods send a message over the real-time socket and block on an event that the socket's
 * response handler sets. Close stops the monitoring and closes the sockets, real-time last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Rebex.Net;
using Rebex.Security.Certificates;
using System.Security.Authentication;
using System.Reflection;

using log4net;

using Ixdalin.MAP.Communication.Common;

using GlobalizationResources = Ixdalin.Utilities.GlobalizedResourceManager;
using System.Text;

namespace Ixdalin.MAP.Communication.Protocol
{
	public class Connection
	{
		#region Delegates

        public delegate void AuthenticationSuccessfulHandler(object sender, EventArgs e);
		public delegate void AuthenticationFailedHandler(object sender, AuthenticationResponseReceivedEventArgs e);
		public delegate void DisconnectedHandler(object sender, EventArgs e);
		public delegate void HeartbeatSentHandler(object sender, HeartbeatSentEventArgs e);
		public delegate void HeartbeatAckReceivedHandler(object sender, HeartbeatAckReceivedEventArgs e);
		public delegate void HeartbeatTimeoutHandler(object sender, HeartbeatTimeoutEventArgs e);
		public delegate void InactivityTimeoutHandler(object sender, EventArgs e);
		public delegate void ConnectionLostHandler(object sender, ConnectionLostEventArgs e);
		public delegate void ConnectionClosedHandler(object sender, EventArgs e);

        /// <summary>
        /// Selects which of the real-time socket's three authenticate calls the private Open makes.
        /// </summary>
        private enum AuthenticationType
        {
            Normal,
            Dialup,
            Callback
        }

		#endregion

		#region Variables

		/// <summary>
		/// Static, so every Connection shares it; supplies the localized error messages and the
		/// panel status text.
		/// </summary>
		private static GlobalizationResources m_ResourceManager = new GlobalizationResources("Languages.Communication");
		private static readonly ILog m_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Used as the direct TCP target when IsSecure is false, and as the name resolved for every
		/// SSH connection.
		/// </summary>
		private string m_Hostname = String.Empty;
		private Boolean m_IsSecure = true;
		private int m_SshPort = 22;

		/// <summary>
		/// Holds port overrides only; a socket type with no entry reads as 0, and OpenSocket then
		/// falls back to GetDefaultPort.
		/// </summary>
		private Dictionary<SocketTypes, int> m_Ports = null;
		private bool m_IsAuthenticated = false;

		// We need to save the user ID and passcode we perform the challenge/response and request authentication against
		// For legitimate responses, this happens in RTSocket, but we need to keep track of the requester here in case of
		// authentication rejection.
		private string m_ConnectingUserID = String.Empty;		
		private string m_ConnectingPasscode = String.Empty;
		/// <summary>
		/// Filled from the connecting pair only on the first ACK, so UserID and Passcode stay empty
		/// until the panel has accepted the credentials.
		/// </summary>
		private string m_AuthenticatedUserID = String.Empty;
		private string m_AuthenticatedPasscode = String.Empty;

		/// <summary>
		/// One SSH session per socket type in secure mode, kept so that CloseSocket can disconnect
		/// the session behind each socket.
		/// </summary>
		private SshSession m_RtSshSession = null;
		private SshSession m_UserDbSshSession = null;
		private SshSession m_HistoryDbSshSession = null;
		private SshSession m_LanguageDbSshSession = null;
		private SshSession m_ReportingFormatDbSshSession = null;
		private SshSession m_DiscoverySshSession = null;

		private RTSocket m_RtSocket = null;
		private UserDBSocket m_UserDbSocket = null;
		private HistoryDBSocket m_HistoryDbSocket = null;
		private LanguageDBSocket m_LanguageDbSocket = null;
		private ReportingFormatDBSocket m_ReportingFormatDbSocket = null;
		private DiscoverySocket m_DiscoverySocket = null;

		/// <summary>
		/// A non-null protocol marks that database as open: the Open*Database methods do nothing
		/// while it is set, and CloseSocket clears it.
		/// </summary>
		private DatabaseConnectionProtocol m_UserDbProtocol = null;
		private DatabaseConnectionProtocol m_HistoryDbProtocol = null;

		/// <summary>
		/// Set by the ConfigPathReceived handler attached on the first ACK, and cleared on every
		/// Open.
		/// </summary>
		private string m_CurrentConfigurationPath = String.Empty;

		/// <summary>
		/// Applies to the SSH connect and authenticate steps only, because the session's Timeout is
		/// set to 0 once the session is up.
		/// </summary>
		private int m_ConnectionTimeout = 30000;

		private Thread m_HeartbeatThread = null;
		/// <summary>
		/// Created disarmed; ResetHeartbeatWatchdog arms it, and when it fires it sets
		/// m_HeartbeatTimeoutEvent.
		/// </summary>
		private System.Threading.Timer m_HeartbeatWatchdog = null;
		private ManualResetEvent m_HeartbeatTimeoutEvent = new ManualResetEvent(false);
		/// <summary>
		/// Set by the heartbeat ACK handler; the heartbeat thread resets it before each send.
		/// </summary>
		private ManualResetEvent m_HeartbeatAckReady = new ManualResetEvent(false);
		/// <summary>
		/// With the defaults, a heartbeat goes out every 20 s, and the panel then has 30 s to
		/// answer, counted from the send or from the last received packet.
		/// </summary>
		private int m_HeartbeatTimeout = 30000;
		private int m_HeartbeatInterval = 20000;
		/// <summary>
		/// Taken just before each send and passed to both the HeartbeatSent and the
		/// HeartbeatAckReceived events, so a listener can measure the round trip.
		/// </summary>
		private DateTime m_HeartbeatSentTimestamp;

		private System.Threading.Timer m_InactivityWatchdog = null;
		/// <summary>
		/// 900000 ms is 15 minutes of no counted activity before InactivityTimeout fires.
		/// </summary>
		private int m_InactivityTimeout = 900000;

		/// <summary>
		/// Compared as a string with the host key fingerprint that the SSH session reports for the
		/// panel.
		/// </summary>
		private string m_FingerPrint =  String.Empty;
		#endregion

		#region Properties

		internal string UserID
		{
			get { return m_AuthenticatedUserID; }
		}

		internal string Passcode
		{
			get { return m_AuthenticatedPasscode; }
		}

		public string Hostname
		{
			set { m_Hostname = value; }
			get { return m_Hostname; }
		}

		public int GetPort(SocketTypes socketType)
		{
			int port;
			// TryGetValue leaves port at 0 when the type has no entry, so 0 means "not set".
			m_Ports.TryGetValue(socketType, out port);
			return port;
		}

		public void SetPort(SocketTypes socketType, int value)
		{
			// Remove followed by Add replaces any earlier value, so each type keeps at most one
			// entry.
			m_Ports.Remove(socketType);
			m_Ports.Add(socketType, value);
		}

		public RTSocket RealTimeSocket
		{
			get { return m_RtSocket; }
		}

		public UserDBSocket UserDBSocket
		{
			get { return m_UserDbSocket; }
		}

		public HistoryDBSocket HistoryDBSocket
		{
			get { return m_HistoryDbSocket; }
		}

		public LanguageDBSocket LanguageDBSocket
		{
			get { return m_LanguageDbSocket; }
		}

		public ReportingFormatDBSocket ReportingFormatDBSocket
		{
			get { return m_ReportingFormatDbSocket; }
		}

		public DiscoverySocket DiscoverySocket
		{
			get { return m_DiscoverySocket; }
		}

		public int ConnectionTimeoutMilliseconds
		{
			set { m_ConnectionTimeout = value; }
			get { return m_ConnectionTimeout; }
		}

		public int HeartbeatTimeoutMilliseconds
		{
			set { m_HeartbeatTimeout = value; }
			get { return m_HeartbeatTimeout; }
		}

		public int HeartbeatIntervalMilliseconds
		{
			set { m_HeartbeatInterval = value; }
			get { return m_HeartbeatInterval; }
		}

		public string FingerPrint
		{
			set { m_FingerPrint = value; }
			get { return m_FingerPrint; }
		}

		public int InactivityTimeoutMilliseconds
		{
			set { m_InactivityTimeout = value; }
			get { return m_InactivityTimeout; }
		}

		public int SshPort
		{
			set { m_SshPort = value; }
			get { return m_SshPort; }
		}

		public string CurrentConfigurationPath
		{
			get { return m_CurrentConfigurationPath; }
		}

		/// <summary>
		/// True from the first ACK until CloseSocket(REALTIME) clears it.
		/// </summary>
		public bool IsAuthenticated
		{
			get { return m_IsAuthenticated; }
		}

		/// <summary>
		/// True (the default): each socket goes through an SSH tunnel to the panel; false: plain TCP
		/// to the panel ports.
		/// </summary>
		public bool IsSecure
		{
			set { m_IsSecure = value; }
			get { return m_IsSecure; }
		}

		/// <summary>
		/// Whether this connection's real-time socket is open to the panel, port and user that the
		/// connection info names (signed in or still signing in), so that a session for it can
		/// share this connection.
		/// </summary>
		public bool IsOpen(ConnectionInfo connectionInfo)
		{
			// Compares the connecting credentials, not the authenticated ones, so a connection
			// still waiting for its ACK also matches. The host name is compared without regard to
			// case. The port comparison uses the stored value, not the default that OpenSocket
			// falls back to.
			return m_RtSocket != null && m_RtSocket.IsConnected() &&
				String.Equals(Hostname, connectionInfo.Hostname, StringComparison.OrdinalIgnoreCase) &&
				GetPort(SocketTypes.REALTIME) == connectionInfo.GetPort(SocketTypes.REALTIME) &&
				m_ConnectingUserID == connectionInfo.UserID && m_ConnectingPasscode == connectionInfo.Passcode;
		}

		#endregion

		#region Events

		public event AuthenticationSuccessfulHandler AuthenticationSuccessful;
		public event AuthenticationFailedHandler AuthenticationFailed;
		public DisconnectedHandler Disconnected;
		public event HeartbeatSentHandler HeartbeatSent;
		public event HeartbeatAckReceivedHandler HeartbeatAckReceived;
		public event HeartbeatTimeoutHandler HeartbeatTimeout;
		public event InactivityTimeoutHandler InactivityTimeout;
		public event ConnectionLostHandler ConnectionLost;
		public event ConnectionClosedHandler ConnectionClosed;

		#endregion

		#region Constructors

		/// <summary>
		/// Starts with an empty port map, so every socket type uses its default port. All six
		/// socket objects are created here but none is opened.
		/// </summary>
		public Connection()
		{						
			// Initialize port dictionary
			m_Ports = new Dictionary<SocketTypes, int>(0);

			m_RtSocket = new RTSocket();
			m_UserDbSocket = new UserDBSocket();
			m_HistoryDbSocket = new HistoryDBSocket();
			m_LanguageDbSocket = new LanguageDBSocket();
			m_ReportingFormatDbSocket = new ReportingFormatDBSocket();
			m_DiscoverySocket = new DiscoverySocket();
            
		}

        public Connection(String mapName, IEventThrottling eventThrottling)
        {
            // Initialize port dictionary
            m_Ports = new Dictionary<SocketTypes, int>(0);
            
            // Only the real-time socket differs from the parameterless constructor: it is an
            // RTSocketEx built from the map name and the event throttling object.
            m_RtSocket = new RTSocketEx(mapName, eventThrottling);

            m_UserDbSocket = new UserDBSocket();
            m_HistoryDbSocket = new HistoryDBSocket();
            m_LanguageDbSocket = new LanguageDBSocket();
            m_ReportingFormatDbSocket = new ReportingFormatDBSocket();
            m_DiscoverySocket = new DiscoverySocket();
        }
		#endregion

		#region De-Constructors

		/// <summary>
		/// Runs Close when the object is collected, so open sockets and SSH sessions are shut down,
		/// and then drops every reference.
		/// </summary>
		~Connection()
		{
			Close();

			m_HistoryDbProtocol = null;
			m_UserDbProtocol = null;

			m_DiscoverySocket = null;
			m_ReportingFormatDbSocket = null;
			m_LanguageDbSocket = null;
			m_HistoryDbSocket = null;
			m_UserDbSocket = null;
            m_RtSocket = null;

			m_RtSshSession = null;
			m_UserDbSshSession = null;
			m_HistoryDbSshSession = null;
			m_LanguageDbSshSession = null;
			m_ReportingFormatDbSshSession = null;
			m_DiscoverySshSession = null;

			m_Ports.Clear();
			m_Ports = null;
		}

		#endregion

		#region Private Member Functions

		/// <summary>
		/// Attached to the real-time socket by Open. On an ACK the first time through, it records
		/// the user, hooks the configuration path update and starts both watchdogs; later ACKs only
		/// raise AuthenticationSuccessful again. Any other ack type raises AuthenticationFailed
		/// with a copy of the ack type and error code, and leaves m_IsAuthenticated as it was.
		/// </summary>
		private void OnAuthenticationResponseReceived(object sender, AuthenticationResponseReceivedEventArgs e)
		{
			if (e.AckType == AckTypes.ACK)
			{
                // Keeps the monitoring from starting twice in one session; CloseSocket(REALTIME)
                // resets the flag, so the next session's first ACK starts it again.
                if (!m_IsAuthenticated)
                {
                    m_AuthenticatedUserID = m_ConnectingUserID;
                    m_AuthenticatedPasscode = m_ConnectingPasscode;
                    m_IsAuthenticated = true;

                    // Add event handlers to RTSocket events
					m_RtSocket.ConfigPathReceived += new RTSocket.ConfigPathReceivedHandler(delegate(object sender2, ConfigPathReceivedEventArgs e2)
					{
						m_CurrentConfigurationPath = e2.ConfigPath;
					});					

					// Must follow setting m_IsAuthenticated, because the heartbeat loop ends as
					// soon as it sees the flag false.
					StartHeartbeat();
					StartInactivityWatchdog();
				}

				// Fire authentication success event handler
                if (AuthenticationSuccessful != null)
                {
                    AuthenticationSuccessful.Invoke(this, new EventArgs());
                }
			}
			else
			{
				if (AuthenticationFailed != null)
				{
					AuthenticationFailed.Invoke(this, new AuthenticationResponseReceivedEventArgs(
						e.AckType, e.AuthenticationErrorCodeType));
				}
			}
		}


		/// <summary>
		/// Unhooks itself first so that the Close below cannot lead to a second call. Disconnected
		/// is raised only after every socket is closed; Close itself may already have raised
		/// ConnectionClosed if the socket still reported being connected.
		/// </summary>
		private void OnRealTimeSocketDisconnected(object sender, EventArgs e)
		{
			m_RtSocket.Disconnected -= OnRealTimeSocketDisconnected;
			Close();

			// Trigger Disconnected event handler
			if (Disconnected != null)
				Disconnected.Invoke(this, e);
		}

		/// <summary>
		/// Only real-time traffic counts. A sent heartbeat arms the heartbeat watchdog, and any
		/// other sent packet restarts the inactivity timer.
		/// </summary>
		private void OnSocketPacketSent(object sender, Packet packet)
		{
			// Only monitor RTSocket activity
			if (sender == m_RtSocket)
			{
				if (packet.MessageType == (UInt16)CommonMessageTypes.HEARTBEAT)
					ResetHeartbeatWatchdog();
				else
					ResetInactivityWatchdog();
			}
		}

		private void OnSocketPacketReceived(object sender, PacketReceivedEventArgs e)
		{
			// Every packet received on any socket pushes back the heartbeat deadline, so any
			// inbound traffic counts as a sign of life.
			ResetHeartbeatWatchdog();
			// Clears the EVENT bit from the type, so that event-flagged variants compare equal to
			// their base message type.
			UInt16 cleanMessageType = (UInt16)(e.Packet.MessageType & ~((UInt16)ProductDataMessageTypes.EVENT));

			// Only monitor RTSocket activity
			if (sender == m_RtSocket)
			{
				// Monitor for any activity except Heartbeat & Event messages
				if (cleanMessageType == (UInt16)CommonMessageTypes.HEARTBEAT)
					return;
				else
				{
					// Real-time heartbeats and event messages are not user activity, so the method
					// returns before the inactivity timer is restarted. Each EventMessageTypes
					// value is turned into its number by parsing its own name.
					foreach (Enum eventMessage in Enum.GetValues(typeof(EventMessageTypes)))
					{
						if (cleanMessageType == (UInt16)Enum.Parse(typeof(EventMessageTypes), eventMessage.ToString()))
							return;
					}
				}
			}

			// Reached by any non-event, non-heartbeat real-time packet and by every packet from
			// the other sockets.
			ResetInactivityWatchdog();
		}

		/// <summary>
		/// Used by OpenSocket when no port has been set for the type; an unlisted type gives 0.
		/// </summary>
		private static int GetDefaultPort(SocketTypes socketType)
		{
			switch (socketType)
			{
				case SocketTypes.REALTIME: return 6792;
				case SocketTypes.USER_DATABASE: return 6794;
				case SocketTypes.HISTORY_DATABASE: return 6795;
				case SocketTypes.LANGUAGE_DATABASE: return 6796;
				case SocketTypes.REPORTING_FORMAT_DATABASE: return 6797;
				case SocketTypes.DISCOVERY: return 6798;
				default: return 0;
			}
		}
		
		private void StartHeartbeat()
		{
			// Stops any earlier heartbeat thread first, so at most one runs per connection.
			StopHeartbeat();

			// Due time and period are both Infinite, so the timer stays idle until
			// ResetHeartbeatWatchdog gives it a due time.
			m_HeartbeatWatchdog = new System.Threading.Timer(
				delegate(object stateInfo)
				{
					m_HeartbeatTimeoutEvent.Set();
				},
				null,
				Timeout.Infinite,
				Timeout.Infinite);

			m_HeartbeatThread = new Thread(delegate()
				{
					// The order matters: WaitAny returns 0 for the ACK, 1 for the timeout and 2
					// for the socket stopping, and the checks below depend on those indexes.
					WaitHandle[] waitHandles = { m_HeartbeatAckReady, m_HeartbeatTimeoutEvent, m_RtSocket.StopEvent };

					// Subscribe to Heartbeat ACK message
					m_RtSocket.HeartbeatResponseReceived += delegate(object sender, EventArgs e)
					{
						// Stop watchdog
						if (m_HeartbeatWatchdog != null)
							m_HeartbeatWatchdog.Change(Timeout.Infinite, Timeout.Infinite);

						// Disarms the watchdog before signalling, so a late timer tick cannot set
						// the timeout event once this round has been answered.
						m_HeartbeatAckReady.Set();

						if (HeartbeatAckReceived != null)
							HeartbeatAckReceived.Invoke(this, new HeartbeatAckReceivedEventArgs(m_HeartbeatSentTimestamp));
					};

					try
					{
						while (m_IsAuthenticated && m_RtSocket != null && m_RtSocket.IsConnected())
						{
							// Sleeps before each heartbeat and then checks the state again,
							// because the session may have closed or lost its login while the
							// thread slept.
							Thread.Sleep(m_HeartbeatInterval);
							if (m_IsAuthenticated && m_RtSocket != null && m_RtSocket.IsConnected())
							{
								// Both events are cleared before the send, so a signal left over
								// from the previous round cannot end this round's wait.
								m_HeartbeatAckReady.Reset();
								m_HeartbeatTimeoutEvent.Reset();

								m_HeartbeatSentTimestamp = DateTime.Now;
								m_RtSocket.Heartbeat();

								if (HeartbeatSent != null)
									HeartbeatSent.Invoke(this, new HeartbeatSentEventArgs(m_HeartbeatSentTimestamp));

								// Start timeout watchdog
								ResetHeartbeatWatchdog();

								// Blocks until the ACK, the watchdog or the socket's stop event;
								// index 0 goes round the loop again.
								int handleIndex = WaitHandle.WaitAny(waitHandles);

								if (handleIndex == 1)
								{
									// Timeout occurred
									new Thread(delegate()
									{
										SessionLogger.Log("CONNECTION",
											String.Format("Heartbeat to {0} timed out within {1} seconds", Hostname, m_HeartbeatTimeout / 1000));

										if (HeartbeatTimeout != null)
											HeartbeatTimeout.Invoke(this, new HeartbeatTimeoutEventArgs());
									}).Start();
									// With the defaults, a heartbeat sent at t=20 s with nothing
									// received times out at t=50 s.
									break;
								}
								if (handleIndex == 2)
								{
									break;
								}
							}
						}
					}
					catch
					{
					}
				});
			
			// The thread runs until the loop ends, a wait ends it, or StopHeartbeat aborts it; the
			// empty catch ends the thread quietly on any exception.
			m_HeartbeatThread.Start();
		}

		/// <summary>
		/// Drops the watchdog reference and aborts the thread, which interrupts it whether it is
		/// sleeping between rounds or waiting in WaitAny.
		/// </summary>
		private void StopHeartbeat()
		{
			// Stop timeout watchdog
			if (m_HeartbeatWatchdog != null)
				m_HeartbeatWatchdog = null;

			if (m_HeartbeatThread != null)
			{
				// Stop any active heartbeat transaction by aborting thread
				m_HeartbeatThread.Abort();
				m_HeartbeatThread = null;
			}
		}

		private void StartInactivityWatchdog()
		{
			// A one-shot timer: it fires once, m_InactivityTimeout ms after it was started or last
			// restarted, and then stays idle until ResetInactivityWatchdog gives it a new due
			// time.
			m_InactivityWatchdog = new System.Threading.Timer(
				delegate(object stateInfo)
				{
					// Timeout occurred
                    if (InactivityTimeout != null)
                    {
                        InactivityTimeout.Invoke(this, new EventArgs());
                    }
				},
				null,
				m_InactivityTimeout,
				Timeout.Infinite);
		}

		/// <summary>
		/// Disposes the timer and clears the field, so later ResetInactivityWatchdog calls do
		/// nothing.
		/// </summary>
		private void StopInactivityWatchdog()
		{
			if (m_InactivityWatchdog != null)
			{
				m_InactivityWatchdog.Dispose();
				m_InactivityWatchdog = null;
			}
		}

		/// <summary>
		/// Builds an SSH session without a host key check, used only for the panel state query. It
		/// connects to the first address that the name resolves to and authenticates with a fixed
		/// account and an empty password.
		/// </summary>
		private static SshSession CreateSshSession(string hostname, int sshPort, int connectionTimeout)
		{
            SessionLogger.Log("SSH", String.Format("Creating new session [{0}:{1}]", hostname, sshPort));

            SshSession sshSession = new SshSession();
			sshSession.Timeout = connectionTimeout;
			// connect by IP address
			sshSession.Connect(new IPEndPoint(Dns.GetHostAddresses(hostname)[0], sshPort));
			sshSession.Authenticate("rps", String.Empty);

			// The connection timeout covers only connect and authenticate; after that the
			// session's Timeout is set to 0.
			sshSession.Timeout = 0;
			return sshSession;
        }

        /// <summary>
        /// Builds an SSH session that checks the host key. It first checks the fingerprint on a
        /// separate probe connection, then connects again and compares the fingerprint again before
        /// it authenticates. On a mismatch it disconnects and throws.
        /// </summary>
        private static SshSession CreateSshSession(string hostname, int sshPort, int connectionTimeout, string fingerPrint)
        {
            CheckFingerPrint(hostname, sshPort, connectionTimeout, fingerPrint);

            SessionLogger.Log("SSH", String.Format("Creating new session [{0}:{1}]", hostname, sshPort));

            SshSession sshSession = new SshSession();
            // Limits the host key to RSA, so the fingerprint comes from the same kind of key each
            // time.
            sshSession.Parameters.HostKeyAlgorithms = SshHostKeyAlgorithm.RSA;
            sshSession.Timeout = connectionTimeout;
            // connect by IP address
            sshSession.Connect(new IPEndPoint(Dns.GetHostAddresses(hostname)[0], sshPort));
            // Compared as a string, so the stored FingerPrint must be in the same format that this
            // ToString call produces.
            string sessionFingerprint = sshSession.Fingerprint.ToString();
            if (fingerPrint != sessionFingerprint)
            {
                sshSession.Disconnect();
                Exception ex = new Exception("Authentication failed as Panel host key is not matching");
                // The exception carries the panel's fingerprint under PanelFingerPrint, so a
                // caller can show it or store it.
                ex.Data["PanelFingerPrint"] = sessionFingerprint;
                throw ex;
            }
            sshSession.Authenticate("rps", String.Empty);

            sshSession.Timeout = 0;
            return sshSession;
        }

        /// <summary>
        /// Opens a short-lived probe session only to read the host fingerprint, disconnects, and
        /// throws the same kind of exception as the caller on a mismatch.
        /// </summary>
        private static void CheckFingerPrint(string hostname, int sshPort, int connectionTimeout, string fingerPrint)
        {
            SessionLogger.Log("SSH", String.Format("Checking FingerPrint", fingerPrint));

            SshSession checkSession = new SshSession();
            checkSession.Parameters.HostKeyAlgorithms = SshHostKeyAlgorithm.RSA;
            checkSession.Timeout = connectionTimeout;
            // connect by IP address
            checkSession.Connect(new IPEndPoint(Dns.GetHostAddresses(hostname)[0], sshPort));
            var host_Fingerprint = checkSession.Fingerprint.ToString();
            checkSession.Disconnect();

            if (fingerPrint == host_Fingerprint)
            {
                return;
            }

            Exception ex = new Exception("Authentication failed as Panel host key is not matching");
            ex.Data["PanelFingerPrint"] = host_Fingerprint;
            throw ex;
        }

        /// <summary>
        /// Forwards a loopback TCP port to the given port on the panel side of the SSH session,
        /// using two pump threads, one for each direction. The returned port is the one the caller
        /// must connect to. Any unexpected error in either thread is logged and reported through
        /// connectionLostHandler, with the SSH session as sender.
        /// </summary>
        private static int CreateSshTunnel(SshSession sshSession, int port, ConnectionLostHandler connectionLostHandler)
		{
			Socket socket = null;
			// Port 0 lets the operating system pick a free port, which is then read back from
			// LocalEndpoint.
			TcpListener tcpListener = new TcpListener(IPAddress.Loopback, 0);
			tcpListener.Start();
			int localPort = (tcpListener.LocalEndpoint as IPEndPoint).Port;
			// The channel targets "localhost" as seen from the SSH server, so it reaches that port
			// on the panel itself.
			SshChannel sshChannel = sshSession.OpenTcpIpTunnel("localhost", port);

			// Start local receiving thread
			Thread localReceiveThread = new Thread(delegate()
				{
                    byte[] buffer = new byte[32767];

                    try
                    {
                        // The listener is already started, so the caller's connect succeeds even
                        // if this thread has not reached the accept yet.
                        socket = tcpListener.AcceptSocket();

                        // Only the first client is accepted; the listener is stopped straight
                        // after, so the tunnel serves exactly one socket.
                        tcpListener.Stop();
                        tcpListener = null;

                        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, 1);

                        // Copies bytes from the local client into the SSH channel for as long as
                        // the session stays connected.
                        while (sshSession.IsConnected)
                        {
                            int bytesReceived = socket.Receive(buffer);
                            if (bytesReceived > 0)
                                if (sshSession.IsConnected)
                                    sshChannel.Send(buffer, 0, bytesReceived);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Disposed sockets and invalid operations are treated as a normal shutdown
                        // and end the thread without a report.
                        if (ex is ObjectDisposedException ||
                            ex is InvalidOperationException)
                            return;

                        // Check for expected socket exceptions
                        if (ex is SocketException)
                            if ((ex as SocketException).ErrorCode == 10053 || // Software caused connection abort
                                (ex as SocketException).ErrorCode == 10054)   // Connection reset by peer
                                return;

                        // Check for expected SSH tunnel exceptions
                        if (ex is SshException)
                            if ((ex as SshException).Status == SshExceptionStatus.ConnectionClosed) // ...peer closed the channel
                                return;

                        if (m_Logger.IsErrorEnabled)
                            m_Logger.Error(String.Format("Send to tunnel error [port={0}]", port), ex);

                        // OpenSocket passes a handler only for the real-time tunnel, so only its
                        // failures raise ConnectionLost.
                        if (connectionLostHandler != null)
                            connectionLostHandler.Invoke(sshSession, new ConnectionLostEventArgs());
                    }
				});
			localReceiveThread.Start();

			// Start tunnel receiving thread
			Thread tunnelReceiveThread = new Thread(delegate()
				{
                    byte[] data = new byte[32767];

                    try
                    {
                        while (sshSession.IsConnected)
                        {
                            // Copies bytes from the SSH channel to the local socket accepted by
                            // the other thread, up to 32767 bytes per read.
                            int bytesReceived = sshChannel.Receive(data, 0, data.Length);
                            if (bytesReceived > 0)
                            {
                                socket.Send(data, 0, bytesReceived, SocketFlags.None);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex is ObjectDisposedException ||
                            ex is InvalidOperationException)
                            return;

                        // Check for expected socket exceptions
                        if (ex is SocketException)
                            if ((ex as SocketException).ErrorCode == 10053 || // Software caused connection abort
                                (ex as SocketException).ErrorCode == 10054)   // Connection reset by peer
                                return;

                        // Check for expected SSH tunnel exceptions
                        if (ex is SshException)
                            if ((ex as SshException).Status == SshExceptionStatus.ConnectionClosed) // ...peer closed the channel
                                return;

                        if (m_Logger.IsErrorEnabled)
                            m_Logger.Error(String.Format("Receive from tunnel error [port={0}]", port), ex);

                        if (connectionLostHandler != null)
                            connectionLostHandler.Invoke(sshSession, new ConnectionLostEventArgs());
                    }
				});
			tunnelReceiveThread.Start();

			SessionLogger.Log("SSH", String.Format("Tunnel established [{0}:{1} -> {2} -> {3}:{4}]",
				(sshSession.LocalEndPoint as IPEndPoint).Address, localPort,
				(sshSession.RemoteEndPoint as IPEndPoint).Port, (sshSession.RemoteEndPoint as IPEndPoint).Address, port));

			return localPort;
		}

		internal void OpenSocket(SocketTypes socketType)
		{
			int port = GetPort(socketType);
			// A 0 from GetPort means no override was set.
			if (port == 0)
				port = GetDefaultPort(socketType);

            SessionLogger.Log("CONNECTION", String.Format("Opening socket [port={0}]", port));

			int sshLocalPort = 0;
			SshSession sshSession = null;

			if (m_IsSecure)
			{
				sshSession = CreateSshSession(Hostname, SshPort, ConnectionTimeoutMilliseconds, FingerPrint);
				// Only the real-time tunnel reports a lost connection; the other tunnels pass
				// null.
				sshLocalPort = CreateSshTunnel(sshSession, port,
					socketType == SocketTypes.REALTIME ? ConnectionLost : null);
			}

			switch (socketType)
			{
				case SocketTypes.REALTIME:
					if (!m_IsSecure)
					{
						m_RtSocket.Open(Hostname, port);
					}
					else
					{
						m_RtSshSession = sshSession;
						m_RtSocket.Open(IPAddress.Loopback.ToString(), sshLocalPort);
					}
					// Only the real-time socket is given this Connection, and only the real-time
					// socket's packets drive the inactivity timer in OnSocketPacketSent.
					m_RtSocket.Connection = this;
					// Hooks the watchdog handlers each time the socket is opened; CloseSocket
					// removes them again.
					m_RtSocket.PacketSent += OnSocketPacketSent;
					m_RtSocket.PacketReceived += OnSocketPacketReceived;
					break;

				case SocketTypes.USER_DATABASE:
					if (!m_IsSecure)
					{
						m_UserDbSocket.Open(Hostname, port);
					}
					else
					{
						m_UserDbSshSession = sshSession;
						m_UserDbSocket.Open(IPAddress.Loopback.ToString(), sshLocalPort);
					}
					m_UserDbSocket.PacketSent += OnSocketPacketSent;
					m_UserDbSocket.PacketReceived += OnSocketPacketReceived;
					break;

				case SocketTypes.HISTORY_DATABASE:
					if (!m_IsSecure)
					{
						m_HistoryDbSocket.Open(Hostname, port);
					}
					else
					{
						m_HistoryDbSshSession = sshSession;
						m_HistoryDbSocket.Open(IPAddress.Loopback.ToString(), sshLocalPort);
					}
					m_HistoryDbSocket.PacketSent += OnSocketPacketSent;
					m_HistoryDbSocket.PacketReceived += OnSocketPacketReceived;
					break;

				case SocketTypes.LANGUAGE_DATABASE:
					if (!m_IsSecure)
					{
						m_LanguageDbSocket.Open(Hostname, port);
					}
					else
					{
						m_LanguageDbSshSession = sshSession;
						m_LanguageDbSocket.Open(IPAddress.Loopback.ToString(), sshLocalPort);
					}
					m_LanguageDbSocket.PacketSent += OnSocketPacketSent;
					m_LanguageDbSocket.PacketReceived += OnSocketPacketReceived;
					break;

				case SocketTypes.REPORTING_FORMAT_DATABASE:
					if (!m_IsSecure)
					{
						m_ReportingFormatDbSocket.Open(Hostname, port);
					}
					else
					{
						m_ReportingFormatDbSshSession = sshSession;
						m_ReportingFormatDbSocket.Open(IPAddress.Loopback.ToString(), sshLocalPort);
					}
					m_ReportingFormatDbSocket.PacketSent += OnSocketPacketSent;
					m_ReportingFormatDbSocket.PacketReceived += OnSocketPacketReceived;
					break;

				case SocketTypes.DISCOVERY:
					if (!m_IsSecure)
					{
						m_DiscoverySocket.Open(Hostname, port);
					}
					else
					{
						m_DiscoverySshSession = sshSession;
						m_DiscoverySocket.Open(IPAddress.Loopback.ToString(), sshLocalPort);
					}
					m_DiscoverySocket.PacketSent += OnSocketPacketSent;
					m_DiscoverySocket.PacketReceived += OnSocketPacketReceived;
					break;
			}

            SessionLogger.Log("CONNECTION", String.Format("Socket opened [port={0}]", port));
		}

		/// <summary>
		/// Unhooks the packet handlers, closes the socket and disconnects its SSH session, if there
		/// is one. The socket objects and session fields are kept, and the socket objects are
		/// opened again by later OpenSocket calls. The null checks cover the fields that the
		/// finalizer clears.
		/// </summary>
		internal void CloseSocket(SocketTypes socketType)
		{
			switch (socketType)
			{
				case SocketTypes.DISCOVERY:
					if (m_DiscoverySocket != null)
					{
						m_DiscoverySocket.PacketSent -= OnSocketPacketSent;
						m_DiscoverySocket.PacketReceived -= OnSocketPacketReceived;
						m_DiscoverySocket.Close();
					}
					if (m_DiscoverySshSession != null)
					{
						m_DiscoverySshSession.Disconnect();
					}
					break;

				case SocketTypes.REPORTING_FORMAT_DATABASE:
					if (m_ReportingFormatDbSocket != null)
					{
						m_ReportingFormatDbSocket.PacketSent -= OnSocketPacketSent;
						m_ReportingFormatDbSocket.PacketReceived -= OnSocketPacketReceived;
						m_ReportingFormatDbSocket.Close();
					}
					if (m_ReportingFormatDbSshSession != null)
					{
						m_ReportingFormatDbSshSession.Disconnect();
					}
					break;

				case SocketTypes.LANGUAGE_DATABASE:
					if (m_LanguageDbSocket != null)
					{
						m_LanguageDbSocket.PacketSent -= OnSocketPacketSent;
						m_LanguageDbSocket.PacketReceived -= OnSocketPacketReceived;
						m_LanguageDbSocket.Close();
					}
					if (m_LanguageDbSshSession != null)
					{
						m_LanguageDbSshSession.Disconnect();
					}
					break;

				case SocketTypes.HISTORY_DATABASE:
					if (m_HistoryDbSocket != null)
					{
						m_HistoryDbSocket.PacketSent -= OnSocketPacketSent;
						m_HistoryDbSocket.PacketReceived -= OnSocketPacketReceived;
						m_HistoryDbSocket.Close();
					}
					if (m_HistoryDbSshSession != null)
					{
						m_HistoryDbSshSession.Disconnect();
					}
					// Clearing the protocol makes the next OpenHistoryDatabase connect afresh.
					m_HistoryDbProtocol = null;
					break;

				case SocketTypes.USER_DATABASE:
					if (m_UserDbSocket != null)
					{
						m_UserDbSocket.PacketSent -= OnSocketPacketSent;
						m_UserDbSocket.PacketReceived -= OnSocketPacketReceived;
						m_UserDbSocket.Close();
					}
					if (m_UserDbSshSession != null)
					{
						m_UserDbSshSession.Disconnect();
					}
					// Clearing the protocol makes the next OpenUserDatabase connect afresh.
					m_UserDbProtocol = null;
					break;

				case SocketTypes.REALTIME:
					if (m_RtSocket != null)
					{
						m_RtSocket.PacketSent -= OnSocketPacketSent;
						m_RtSocket.PacketReceived -= OnSocketPacketReceived;
						m_RtSocket.Close();
					}
					if (m_RtSshSession != null)
					{
						m_RtSshSession.Disconnect();
					}

					// Clearing the flag ends the heartbeat loop and lets the next first ACK start
					// monitoring again.
					m_IsAuthenticated = false;

					break;
			}
		}

		#endregion

		#region Public Member Functions

        /// <summary>
        /// Returns once the authentication request is sent; the outcome arrives later through
        /// AuthenticationSuccessful or AuthenticationFailed. Close runs first, so every socket and
        /// SSH session from an earlier session is shut down before the new one opens.
        /// </summary>
        private void Open(string userID, string passcode, string phoneCheck, string phoneExtension, string responsePhrase, AuthenticationType authenticationType)
		{
			Close();

			// Checked after Close, so a missing host name still leaves the connection closed.
			if (String.IsNullOrEmpty(Hostname))
				throw new ArgumentException(m_ResourceManager.GetString("HostnameMissingError"));

            SessionLogger.Log("CONNECTION", String.Format("New connection to {0}", Hostname));
            
			// The real-time socket must be open before the authentication handlers are hooked and
			// the request is sent.
			OpenSocket(SocketTypes.REALTIME);

			m_ConnectingUserID = userID;
			m_ConnectingPasscode = passcode;
			// Cleared so that a path from an earlier session is not reported before the panel
			// sends the new one.
			m_CurrentConfigurationPath = String.Empty;

			// Add event handlers related to authentication
			m_RtSocket.AuthenticationResponseReceived -= OnAuthenticationResponseReceived;
			// Removing each handler before adding it makes the subscription idempotent, so
			// repeated Open calls do not deliver each response twice.
			m_RtSocket.Disconnected -= OnRealTimeSocketDisconnected;
			m_RtSocket.AuthenticationResponseReceived += OnAuthenticationResponseReceived;
			m_RtSocket.Disconnected += OnRealTimeSocketDisconnected;

            // Authenticate using the login/passcode challenge/response protocol
            if (authenticationType == AuthenticationType.Dialup)
            {
                m_RtSocket.AuthenticatePasscodeOnDialup(userID, passcode, phoneCheck, phoneExtension);
            }
            else if (authenticationType == AuthenticationType.Callback)
            {
                m_RtSocket.AuthenticatePasscodeOnCallback(userID, passcode, responsePhrase);
            }
            else
            {
                m_RtSocket.AuthenticatePasscode(userID, passcode);
            }
		}

		/// <summary>
		/// Normal authentication; the phone and response phrase arguments go in empty.
		/// </summary>
		public void Open(string userID, string passcode)
		{
			this.Open(userID, passcode, String.Empty, String.Empty, String.Empty, AuthenticationType.Normal);
		}

        /// <summary>
        /// Dial-up authentication; it passes the phone check and extension, with no response
        /// phrase.
        /// </summary>
        public void OpenOnDialup(string userID, string passcode, string phoneCheck, string phoneExtension)
        {
            this.Open(userID, passcode, phoneCheck, phoneExtension, String.Empty, AuthenticationType.Dialup); 
        }

        /// <summary>
        /// Callback authentication; it passes the response phrase, with no phone details.
        /// </summary>
        public void OpenOnCallback(string userID, string passcode, string responsePhrase)
        {
            this.Open(userID, passcode, String.Empty, String.Empty, responsePhrase, AuthenticationType.Callback); 
        }

		/// <summary>
		/// Requires a completed login, and does nothing if the user database protocol already
		/// exists. It starts the open and then blocks for up to timeout ms. A timeout throws
		/// TimeoutException, the socket stopping throws ThreadInterruptedException, and a protocol
		/// error throws an Exception with the localized message. Any exception clears the protocol,
		/// so the call can be retried.
		/// </summary>
		public void OpenUserDatabase(string rpsName, int timeout)
		{
			// Check for user credentials
			if (!m_IsAuthenticated)
				throw new Exception(m_ResourceManager.GetString("ConnectCredentialsError"));

			// Check for user database connection
			if (m_UserDbProtocol == null)
			{
				string connectionError = String.Empty;
				ManualResetEvent connectionReady = new ManualResetEvent(false);
				WaitHandle[] waitArray = { connectionReady, m_UserDbSocket.StopEvent };
				connectionReady.Reset();
				// Clears any earlier stop signal; otherwise WaitAny would return index 1 at once.
				m_UserDbSocket.StopEvent.Reset();

				m_UserDbProtocol = new DatabaseConnectionProtocol(this);

				// Error and success both set the same event; a non-empty connectionError is what
				// tells the two apart after the wait.
				m_UserDbProtocol.OnError += delegate(object sender, Exception ex)
				{
					connectionError = String.Format(m_ResourceManager.GetString("ConnectUserDatabaseGeneralError"), ex.Message);
					connectionReady.Set();
				};
				
				m_UserDbProtocol.OnSuccessfulConnection += delegate(object sender, EventArgs e)
				{
					connectionReady.Set();
				};

				try
				{
					m_UserDbProtocol.OpenUserDatabase(rpsName);
					// The protocol is created and its handlers attached before OpenUserDatabase is
					// called, so a response that arrives quickly is not missed.
					int handleIndex = WaitHandle.WaitAny(waitArray, timeout, false);

					if (handleIndex == WaitHandle.WaitTimeout)
					{
						throw new TimeoutException(m_ResourceManager.GetString("ConnectUserDatabaseTimeoutError"));
					}
					else if (handleIndex == 1)
					{
						throw new ThreadInterruptedException();
					}
					else if (!String.IsNullOrEmpty(connectionError))
					{
						throw new Exception(connectionError);
					}
				}
				catch (Exception)
				{
					m_UserDbProtocol = null;
					throw;
				}
			}
		}

		/// <summary>
		/// Mirrors OpenUserDatabase for the history database, with its own socket, protocol field
		/// and localized messages.
		/// </summary>
		public void OpenHistoryDatabase(string rpsName, int timeout)
		{
			// Check for user credentials
			if (!m_IsAuthenticated)
				throw new Exception(m_ResourceManager.GetString("ConnectCredentialsError"));

			// Check for history database connection
			if (m_HistoryDbProtocol == null)
			{
				string connectionError = String.Empty;
				ManualResetEvent connectionReady = new ManualResetEvent(false);
				WaitHandle[] waitArray = { connectionReady, m_HistoryDbSocket.StopEvent };
				connectionReady.Reset();
				m_HistoryDbSocket.StopEvent.Reset();

				m_HistoryDbProtocol = new DatabaseConnectionProtocol(this);

				m_HistoryDbProtocol.OnError += delegate(object sender, Exception ex)
				{
					connectionError = String.Format(m_ResourceManager.GetString("ConnectHistoryDatabaseGeneralError"), ex.Message);
					connectionReady.Set();
				};

				m_HistoryDbProtocol.OnSuccessfulConnection += delegate(object sender, EventArgs e)
				{
					connectionReady.Set();
				};

				try
				{
					m_HistoryDbProtocol.OpenHistoryDatabase(rpsName);
					int handleIndex = WaitHandle.WaitAny(waitArray, timeout, false);

					if (handleIndex == WaitHandle.WaitTimeout)
					{
						throw new TimeoutException(m_ResourceManager.GetString("ConnectHistoryDatabaseTimeoutError"));
					}
					else if (handleIndex == 1)
					{
						throw new ThreadInterruptedException();
					}
					else if (!String.IsNullOrEmpty(connectionError))
					{
						throw new Exception(connectionError);
					}
				}
				catch (Exception)
				{
					m_HistoryDbProtocol = null;
					throw;
				}
			}
		}

		/// <summary>
		/// Sends the request and blocks for up to timeout ms for the SystemUserStateReceived
		/// handler. The stop event is not reset here, so if it is already set the call throws
		/// ThreadInterruptedException right after sending.
		/// </summary>
		public UserStateTypes GetSystemUserState(SystemUserTypes userType, int timeout)
		{
			// Check for user credentials
			if (!m_IsAuthenticated)
				throw new Exception(m_ResourceManager.GetString("ConnectCredentialsError"));

			// Is only returned after the handler has signalled, so the LOGOUT start value is never
			// returned as the panel's answer.
			UserStateTypes userState = UserStateTypes.LOGOUT;
			ManualResetEvent responseReady = new ManualResetEvent(false);
			WaitHandle[] waitArray = { responseReady, RealTimeSocket.StopEvent };
			responseReady.Reset();
			
			// The handler is attached before the request is sent, so an early reply is caught.
			m_RtSocket.SystemUserStateReceived += delegate(object sender, SystemUserStateReceivedEventArgs e)
			{
				userState = e.UserState;
				responseReady.Set();
			};

			m_RtSocket.GetSystemUserState(userType);

			int handleIndex = WaitHandle.WaitAny(waitArray, timeout, false);

			if (handleIndex == WaitHandle.WaitTimeout)
			{
				throw new TimeoutException(m_ResourceManager.GetString("OperationTimeoutError"));
			}
			else if (handleIndex == 1)
			{
				throw new ThreadInterruptedException();
			}

			return userState;
		}

		/// <summary>
		/// Same request and wait pattern as GetSystemUserState; it returns the panel's ack type for
		/// the state change.
		/// </summary>
		public AckTypes SetSystemUserState(SystemUserTypes userType, ActiveStateTypes userState, int timeout)
		{
			// Check for user credentials
			if (!m_IsAuthenticated)
				throw new Exception(m_ResourceManager.GetString("ConnectCredentialsError"));

			AckTypes response = AckTypes.DNAK;
			ManualResetEvent responseReady = new ManualResetEvent(false);
			WaitHandle[] waitArray = { responseReady, RealTimeSocket.StopEvent };
			responseReady.Reset();

			m_RtSocket.SetSystemUserStateResponseReceived += delegate(object sender, SystemUserResponseReceivedEventArgs e)
			{
				response = e.AckType;
				responseReady.Set();
			};

			m_RtSocket.SetSystemUserState(userType, userState);

			int handleIndex = WaitHandle.WaitAny(waitArray, timeout, false);

			if (handleIndex == WaitHandle.WaitTimeout)
			{
				throw new TimeoutException(m_ResourceManager.GetString("OperationTimeoutError"));
			}
			else if (handleIndex == 1)
			{
				throw new ThreadInterruptedException();
			}

			return response;
		}

		/// <summary>
		/// Same request and wait pattern; it returns the whole event argument as it was received
		/// from the real-time socket.
		/// </summary>
		public SystemUserPasscodeReceivedEventArgs GetSystemUserPasscode(SystemUserTypes userType, int timeout)
		{
			// Check for user credentials
			if (!m_IsAuthenticated)
				throw new Exception(m_ResourceManager.GetString("ConnectCredentialsError"));

			SystemUserPasscodeReceivedEventArgs response = null;
			ManualResetEvent responseReady = new ManualResetEvent(false);
			WaitHandle[] waitArray = { responseReady, RealTimeSocket.StopEvent };
			responseReady.Reset();

			m_RtSocket.SystemUserPasscodeReceived += delegate(object sender, SystemUserPasscodeReceivedEventArgs e)
			{
				response = e;
				responseReady.Set();
			};

			m_RtSocket.GetSystemUserPasscode(userType);

			int handleIndex = WaitHandle.WaitAny(waitArray, timeout, false);

			if (handleIndex == WaitHandle.WaitTimeout)
			{
				throw new TimeoutException(m_ResourceManager.GetString("OperationTimeoutError"));
			}
			else if (handleIndex == 1)
			{
				throw new ThreadInterruptedException();
			}

			return response;
		}

		/// <summary>
		/// Same request and wait pattern; it returns the panel's ack type for the passcode change.
		/// </summary>
		public AckTypes SetSystemUserPasscode(SystemUserTypes userType, String passcode, int timeout)
		{
			// Check for user credentials
			if (!m_IsAuthenticated)
				throw new Exception(m_ResourceManager.GetString("ConnectCredentialsError"));

			AckTypes response = AckTypes.DNAK;
			ManualResetEvent responseReady = new ManualResetEvent(false);
			WaitHandle[] waitArray = { responseReady, RealTimeSocket.StopEvent };
			responseReady.Reset();

			m_RtSocket.SetSystemUserPasscodeResponseReceived += delegate(object sender, SystemUserResponseReceivedEventArgs e)
			{
				response = e.AckType;
				responseReady.Set();
			};

			m_RtSocket.SetSystemUserPasscode(userType, passcode);

			int handleIndex = WaitHandle.WaitAny(waitArray, timeout, false);

			if (handleIndex == WaitHandle.WaitTimeout)
			{
				throw new TimeoutException(m_ResourceManager.GetString("OperationTimeoutError"));
			}
			else if (handleIndex == 1)
			{
				throw new ThreadInterruptedException();
			}

			return response;
		}

		/// <summary>
		/// Public so that callers can also count their own activity; it does nothing before the
		/// first ACK or after Close.
		/// </summary>
		public void ResetInactivityWatchdog()
		{
			if (m_InactivityWatchdog != null)
				m_InactivityWatchdog.Change(m_InactivityTimeout, Timeout.Infinite);
		}

		/// <summary>
		/// Restarts the deadline from now. For example, a heartbeat sent at t=0 s followed by a
		/// packet at t=25 s moves the timeout from 30 s to 55 s.
		/// </summary>
		public void ResetHeartbeatWatchdog()
		{
			if (m_HeartbeatWatchdog != null)
				m_HeartbeatWatchdog.Change(m_HeartbeatTimeout, Timeout.Infinite);
		}

		public void Close()
		{
			// Read before anything is closed, so ConnectionClosed is raised only if the real-time
			// socket was connected when Close began.
			bool isConnected = (m_RtSocket != null && m_RtSocket.IsConnected());

			if (isConnected)
				SessionLogger.Log("CONNECTION", String.Format("Closed connection to {0}", Hostname));

			// Monitoring stops before the sockets close, so no heartbeat is sent to a socket that
			// is closing.
			StopHeartbeat();
			StopInactivityWatchdog();

			// The real-time socket closes last, after every other socket.
			CloseSocket(SocketTypes.DISCOVERY);
			CloseSocket(SocketTypes.REPORTING_FORMAT_DATABASE);
			CloseSocket(SocketTypes.LANGUAGE_DATABASE);
			CloseSocket(SocketTypes.HISTORY_DATABASE);
			CloseSocket(SocketTypes.USER_DATABASE);
			CloseSocket(SocketTypes.REALTIME);

			if (isConnected && ConnectionClosed != null)
				ConnectionClosed.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Closes only the user database socket and clears its protocol; the real-time session
		/// stays up.
		/// </summary>
		public void CloseUserDatabase()
		{
			CloseSocket(SocketTypes.USER_DATABASE);
		}

		/// <summary>
		/// Closes only the history database socket and clears its protocol.
		/// </summary>
		public void CloseHistoryDatabase()
		{
			CloseSocket(SocketTypes.HISTORY_DATABASE);
		}

		public PanelState GetPanelState()
		{
			return GetPanelState(Hostname, SshPort, ConnectionTimeoutMilliseconds);
		}

		/// <summary>
		/// Needs no login. It tunnels to port 80 on the panel over an SSH session without a host
		/// key check, fetches the panel state page over HTTP, and parses the MAP_Status element.
		/// The finally block closes the HTTP socket and the SSH session on both success and
		/// failure. It returns null when the element is not found.
		/// </summary>
		public static PanelState GetPanelState(string hostname, int sshPort, int timeout)
		{
			SshSession sshSession = null;
			HttpSocket httpSocket = null;
			PanelState panelState = null;

			try
			{
				sshSession = CreateSshSession(hostname, sshPort, timeout);
				int sshLocalPort = CreateSshTunnel(sshSession, 80, null);

				httpSocket = new HttpSocket();
				httpSocket.Open(IPAddress.Loopback.ToString(), sshLocalPort);
				string response = httpSocket.DownloadString(@"/cgi-bin/get_panel_state");

				// Both tag searches ignore case.
				int startIndex = response.IndexOf("<MAP_Status", StringComparison.InvariantCultureIgnoreCase);
				int endIndex = response.IndexOf("</MAP_Status>", StringComparison.InvariantCultureIgnoreCase);

				// A missing closing tag gives -1 and fails this check, as does a closing tag
				// placed before the opening tag.
				if ((startIndex >= 0) && (startIndex < endIndex))
				{
					// The 13 added is the length of "</MAP_Status>", so the closing tag is
					// included: for a start of 100 and an end of 300, the length is 213.
					panelState = PanelState.GetPanelState(response.Substring(startIndex, endIndex - startIndex + 13));
				}
			}
			finally
			{
				if (httpSocket != null)
					httpSocket.Close();

				if (sshSession != null)
					sshSession.Disconnect();
			}
			
			if (panelState != null)
			{
				// initialize the panel status display text
				string[] parts = panelState.PanelStatus.Status.Split(':');
				// Only the first colon-separated part is localized, through the key
				// "panel_status_" plus that part; the rest is appended unchanged. For example,
				// "X:2:5" becomes the text for "panel_status_X" followed by ":2:5".
				StringBuilder panelStatusBuilder = new StringBuilder();

                panelStatusBuilder.Append(m_ResourceManager.GetString(String.Format("panel_status_{0}", parts[0])));
				for (int i = 1; i < parts.Length; i++)
				{
					panelStatusBuilder.Append(":");
					panelStatusBuilder.Append(parts[i]);
				}
				panelState.PanelStatus.DisplayStatus = panelStatusBuilder.ToString();
			}

			return panelState;
		}

        /// <summary>
        /// Connects to Hostname with an RSA host key and returns the MD5-formatted fingerprint. It
        /// does not authenticate and does not compare the fingerprint with anything.
        /// </summary>
        public string GetFingerPrint_MD5()
        {
            SessionLogger.Log("SSH", String.Format("get FingerPrint"));

            SshSession checkSession = new SshSession();
            checkSession.Parameters.HostKeyAlgorithms = SshHostKeyAlgorithm.RSA;
            checkSession.Timeout = ConnectionTimeoutMilliseconds;
            // connect by IP address
            checkSession.Connect(new IPEndPoint(Dns.GetHostAddresses(Hostname)[0], SshPort));
            var host_Fingerprint = checkSession.Fingerprint.ToString(SignatureHashAlgorithm.MD5);
            checkSession.Disconnect();

            return host_Fingerprint;
        }
		#endregion
	}
}
