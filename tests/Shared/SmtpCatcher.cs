// Test helper: a one-message SMTP server on 127.0.0.1 that answers the dialogue and keeps the message data.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.Tests
{
    internal static class SmtpCatcher
    {
        public static (int Port, Task<string> Message) Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var message = Task.Run(async () =>
            {
                using var client = await listener.AcceptTcpClientAsync();
                listener.Stop();
                using var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                await writer.WriteLineAsync("220 localhost");
                var data = new StringBuilder();
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    var command = line.Split(' ')[0].ToUpperInvariant();
                    if (command == "DATA")
                    {
                        await writer.WriteLineAsync("354 go on");
                        while ((line = await reader.ReadLineAsync()) != "." && line != null)
                            data.AppendLine(line);
                        await writer.WriteLineAsync("250 queued");
                    }
                    else if (command == "QUIT")
                    {
                        await writer.WriteLineAsync("221 bye");
                        break;
                    }
                    else
                        await writer.WriteLineAsync("250 OK");
                }
                return data.ToString();
            });
            return (((IPEndPoint)listener.LocalEndpoint).Port, message);
        }
    }
}
