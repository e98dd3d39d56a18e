// Stand-in for Rebex SSH's Rebex.Net.SshSession (Rebex needs a paid licence and is not used): the members the MAP
// protocol client calls, handing on to SSH.NET. Rebex connects and authenticates in two steps, SSH.NET in one: Connect
// runs an SSH key exchange only, to learn the server's host key (the fingerprint); Authenticate opens the session that
// is used, and refuses a server whose host key differs from the one seen by Connect.
using System;
using System.Net;
using System.Net.Sockets;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Rebex.Net
{
    public class SshSession
    {
        private readonly SshParameters m_Parameters = new SshParameters();
        private IPEndPoint m_RemoteEndPoint;
        private EndPoint m_LocalEndPoint;
        private SshFingerprint m_Fingerprint;
        private SshClient m_Client;
        private bool m_Connected;

        /// <summary>
        /// Time limit in milliseconds for connecting and for each SSH request; 0 is no limit.
        /// </summary>
        public int Timeout { get; set; }

        public SshParameters Parameters
        {
            get { return m_Parameters; }
        }

        /// <summary>
        /// The server's host key as seen on Connect.
        /// </summary>
        public SshFingerprint Fingerprint
        {
            get { return m_Fingerprint; }
        }

        public bool IsConnected
        {
            get { return m_Client != null ? m_Client.IsConnected : m_Connected; }
        }

        public EndPoint LocalEndPoint
        {
            get { return m_LocalEndPoint; }
        }

        public EndPoint RemoteEndPoint
        {
            get { return m_RemoteEndPoint; }
        }

        public void Connect(IPEndPoint serverEndPoint)
        {
            m_RemoteEndPoint = serverEndPoint;

            // The handshake is stopped once the host key is in, before any user authentication
            // (SSH.NET needs a user name, which never goes on the wire here).
            using (SshClient probe = new SshClient(CreateConnectionInfo("probe", new NoneAuthenticationMethod("probe"))))
            {
                probe.HostKeyReceived += (sender, e) =>
                {
                    m_Fingerprint = new SshFingerprint(e.FingerPrint, e.HostKey);
                    e.CanTrust = false;
                };
                try
                {
                    probe.Connect();
                    probe.Disconnect();
                }
                catch (Exception ex)
                {
                    if (m_Fingerprint == null)
                        throw SshException.From(ex);
                }
            }

            if (m_Fingerprint == null)
                throw new SshException("No host key received from " + serverEndPoint, SshExceptionStatus.ProtocolError);

            // The local address this machine uses towards the server (UDP connect sends nothing).
            using (Socket socket = new Socket(serverEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Connect(serverEndPoint);
                m_LocalEndPoint = socket.LocalEndPoint;
            }

            m_Connected = true;
        }

        /// <summary>
        /// Password (also keyboard-interactive with the password as answer); an empty password
        /// also offers the "none" method.
        /// </summary>
        public void Authenticate(string userName, string password)
        {
            if (!m_Connected)
                throw new InvalidOperationException("Not connected.");

            KeyboardInteractiveAuthenticationMethod keyboard = new KeyboardInteractiveAuthenticationMethod(userName);
            keyboard.AuthenticationPrompt += (sender, e) =>
            {
                foreach (AuthenticationPrompt prompt in e.Prompts)
                    prompt.Response = password;
            };

            AuthenticationMethod[] methods = String.IsNullOrEmpty(password)
                ? new AuthenticationMethod[] { new NoneAuthenticationMethod(userName), new PasswordAuthenticationMethod(userName, String.Empty), keyboard }
                : new AuthenticationMethod[] { new PasswordAuthenticationMethod(userName, password), keyboard };

            SshClient client = new SshClient(CreateConnectionInfo(userName, methods));
            SshFingerprint fingerprint = null;
            client.HostKeyReceived += (sender, e) =>
            {
                fingerprint = new SshFingerprint(e.FingerPrint, e.HostKey);
                e.CanTrust = fingerprint.Equals(m_Fingerprint);
            };

            try
            {
                client.Connect();
            }
            catch (Exception ex)
            {
                client.Dispose();
                throw SshException.From(ex);
            }

            m_Client = client;
        }

        /// <summary>
        /// A direct-tcpip channel from the server to host:port (as seen from the server).
        /// </summary>
        public SshChannel OpenTcpIpTunnel(string host, int port)
        {
            if (m_Client == null || !m_Client.IsConnected)
                throw new SshException("Not authenticated.", SshExceptionStatus.ConnectionClosed);

            return new SshChannel(m_Client, host, port);
        }

        public void Disconnect()
        {
            m_Connected = false;
            if (m_Client != null)
            {
                try
                {
                    m_Client.Disconnect();
                }
                finally
                {
                    m_Client.Dispose();
                    m_Client = null;
                }
            }
        }

        private ConnectionInfo CreateConnectionInfo(string userName, params AuthenticationMethod[] methods)
        {
            ConnectionInfo info = new ConnectionInfo(m_RemoteEndPoint.Address.ToString(), m_RemoteEndPoint.Port, userName, methods);
            if (Timeout > 0)
                info.Timeout = TimeSpan.FromMilliseconds(Timeout);
            m_Parameters.Apply(info);
            return info;
        }
    }
}
