using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Plain HTTP GET over one TCP connection, used for the panel's web pages through an SSH
    /// tunnel (e.g. /cgi-bin/get_panel_state).
    /// </summary>
    public class HttpSocket
    {
        private string m_HostName;
        private TcpClient m_Client;

        public void Open(string hostName, int port)
        {
            Close();
            m_HostName = hostName;
            m_Client = new TcpClient(hostName, port);
        }

        /// <summary>
        /// Sends one GET for path and returns the body of the reply; a status other than 2xx
        /// throws a WebException. The connection is spent afterwards (HTTP/1.0, closed by the
        /// server).
        /// </summary>
        public string DownloadString(string path)
        {
            NetworkStream stream = m_Client.GetStream();

            byte[] request = Encoding.ASCII.GetBytes(String.Format(
                "GET {0} HTTP/1.0\r\nHost: {1}\r\nConnection: close\r\n\r\n", path, m_HostName));
            stream.Write(request, 0, request.Length);

            MemoryStream reply = new MemoryStream();
            stream.CopyTo(reply);
            string response = Encoding.UTF8.GetString(reply.ToArray());

            int headerEnd = response.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string header = headerEnd >= 0 ? response.Substring(0, headerEnd) : response;
            string[] statusLine = header.Split(new[] { "\r\n" }, StringSplitOptions.None)[0].Split(' ');

            if (statusLine.Length < 2 || !statusLine[0].StartsWith("HTTP/") || !statusLine[1].StartsWith("2"))
                throw new WebException(String.Format("HTTP GET {0} failed: {1}", path, header));

            return headerEnd >= 0 ? response.Substring(headerEnd + 4) : String.Empty;
        }

        public void Close()
        {
            if (m_Client != null)
            {
                m_Client.Close();
                m_Client = null;
            }
        }
    }
}
