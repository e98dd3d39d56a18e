// Stand-in for Rebex SSH's Rebex.Net.SshChannel (Rebex is not used): a direct-tcpip channel, handed on to an SSH.NET
// local port forward on the loopback that this channel alone connects to.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Renci.SshNet;

namespace Rebex.Net
{
    public class SshChannel
    {
        private readonly SshClient m_Client;
        private readonly ForwardedPortLocal m_Forward;
        private readonly TcpClient m_Connection;
        private readonly NetworkStream m_Stream;

        internal SshChannel(SshClient client, string host, int port)
        {
            m_Client = client;
            m_Forward = new ForwardedPortLocal(IPAddress.Loopback.ToString(), 0, host, (uint)port);
            m_Client.AddForwardedPort(m_Forward);
            m_Forward.Start();

            m_Connection = new TcpClient(IPAddress.Loopback.ToString(), (int)m_Forward.BoundPort);
            m_Connection.NoDelay = true;
            m_Stream = m_Connection.GetStream();
        }

        public void Send(byte[] buffer, int offset, int count)
        {
            try
            {
                m_Stream.Write(buffer, offset, count);
            }
            catch (IOException ex)
            {
                Close();
                throw new SshException("The channel was closed.", SshExceptionStatus.ConnectionClosed, ex);
            }
        }

        /// <summary>
        /// Blocks until data arrives; the end of the channel throws SshException with status
        /// ConnectionClosed.
        /// </summary>
        public int Receive(byte[] buffer, int offset, int count)
        {
            int read;
            try
            {
                read = m_Stream.Read(buffer, offset, count);
            }
            catch (IOException ex)
            {
                Close();
                throw new SshException("The channel was closed.", SshExceptionStatus.ConnectionClosed, ex);
            }

            if (read == 0 && count > 0)
            {
                Close();
                throw new SshException("The channel was closed.", SshExceptionStatus.ConnectionClosed);
            }
            return read;
        }

        public void Close()
        {
            m_Connection.Close();
            try
            {
                m_Forward.Stop();
                m_Client.RemoveForwardedPort(m_Forward);
            }
            catch (Exception)
            {
                // the session is already gone
            }
        }
    }
}
