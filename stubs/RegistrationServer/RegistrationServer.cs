// Stand-in for the Systems Designer registration (licence) server that 045's Registrator calls
// (POST {ServerURL}/api/registration/status and /register). The real server is outside this repo.
// A licence server stand-in never grants: every request is answered HTTP 403 Forbidden.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace RegistrationServer
{
    public sealed class RegistrationServer : IDisposable
    {
        private static readonly byte[] Refusal =
            Encoding.ASCII.GetBytes("HTTP/1.1 403 Forbidden\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");

        private readonly TcpListener listener;
        private int requests;

        /// <summary>Listens on 127.0.0.1; port 0 picks a free port.</summary>
        public RegistrationServer(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Serve);
        }

        public int Port { get; }

        public string Url => "http://127.0.0.1:" + Port + "/";

        /// <summary>Number of requests answered (all refused).</summary>
        public int Requests => requests;

        private async Task Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                _ = Task.Run(() => Refuse(client));
            }
        }

        private async Task Refuse(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    var buffer = new byte[8192];
                    await stream.ReadAsync(buffer, 0, buffer.Length);
                    System.Threading.Interlocked.Increment(ref requests);
                    await stream.WriteAsync(Refusal, 0, Refusal.Length);
                }
                catch (Exception) { }
            }
        }

        public void Dispose() => listener.Stop();
    }
}
