// Stand-in for a VCS Streaming Gateway (a device this repository does not contain): a plain gateway on
// 127.0.0.1 speaking RCP+ over TCP the way stubs/VcsRcpPlus frames it (TPKT header, 16-byte RCP header,
// payload). It checks the registration's user and password and answers the requests 084 sends from its
// own state: software version, login check, device configuration and camera names (its ONVIF devices,
// from a small file: see LoadDevices), event mapping per device (stored as written). SendMessage pushes
// an RCP+ message to every registered connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VsgServer
{
    public sealed class VsgListener : IDisposable
    {
        private const byte Reply = 1, Message = 2, Error = 3;
        private readonly TcpListener listener;
        private readonly List<Stream> connections = new List<Stream>();
        private readonly string credentials;
        private int lastSession = 0x100;

        public VsgListener(string user, string password, int port = 0)
        {
            credentials = user + ":" + password;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
        public string SoftwareVersion { get; set; } = "00000750";
        public byte[] DeviceConfig { get; set; } = new byte[0];
        public Dictionary<ushort, string> CameraNames { get; } = new Dictionary<ushort, string>();
        public Dictionary<ushort, byte[]> Mappings { get; } = new Dictionary<ushort, byte[]>();

        /// <summary>
        /// The gateway's ONVIF devices, one a line (blank lines and lines starting with # are skipped):
        /// <c>DEVICE-ID NAME ONVIF-URL CAMERAS [INPUTS]</c>, CAMERAS a comma-separated list of
        /// <c>CAMERA-ID=VIDEO-SOURCE-TOKEN=CAMERA-NAME</c>, INPUTS one of <c>INPUT-ID=INPUT-TOKEN</c>.
        /// They become the device configuration (a complete one, events subscribed, UDP unicast) and the camera names.
        /// </summary>
        public void LoadDevices(IEnumerable<string> lines)
        {
            var config = new MemoryStream();
            WriteTag(config, 0x1000, new byte[] { 0 });
            foreach (var line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var device = new MemoryStream();
                WriteTag(device, 0x2001, UShort(ushort.Parse(fields[0])));
                WriteTag(device, 0x2003, Encoding.ASCII.GetBytes(fields[1]));
                WriteTag(device, 0x2002, Encoding.ASCII.GetBytes(fields[2]));
                WriteTag(device, 0x2004, new byte[] { 1 });
                WriteTag(device, 0x2005, new byte[] { 1 });
                foreach (var camera in fields[3].Split(',').Select(c => c.Split('=')))
                {
                    var group = new MemoryStream();
                    WriteTag(group, 0x2101, UShort(ushort.Parse(camera[0])));
                    WriteTag(group, 0x2102, new byte[] { 0 });
                    WriteTag(group, 0x2111, Encoding.ASCII.GetBytes(camera[1]));
                    WriteTag(device, 0x2100, group.ToArray());
                    CameraNames[ushort.Parse(camera[0])] = camera[2];
                }
                foreach (var input in fields.Skip(4).SelectMany(f => f.Split(',')).Select(i => i.Split('=')))
                {
                    var group = new MemoryStream();
                    WriteTag(group, 0x2201, UShort(ushort.Parse(input[0])));
                    WriteTag(group, 0x2210, Encoding.ASCII.GetBytes(input[1]));
                    WriteTag(device, 0x2200, group.ToArray());
                }
                WriteTag(config, 0x2000, device.ToArray());
            }
            DeviceConfig = config.ToArray();
        }

        public string Url(string password) => "https://" + credentials.Split(':')[0] + ":" + password + "@127.0.0.1:" + Port;

        public void SendMessage(uint opCode, ushort num, byte[] payload)
        {
            lock (connections)
            {
                foreach (var connection in connections)
                {
                    Write(connection, opCode, Message, 0, num, payload);
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            lock (connections)
            {
                connections.ForEach(c => c.Dispose());
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client.GetStream())) { IsBackground = true }.Start();
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
            {
            }
        }

        private void Serve(Stream stream)
        {
            uint session = 0;
            try
            {
                while (true)
                {
                    var head = ReadExactly(stream, 20);
                    uint opCode = (uint)(head[4] << 24 | head[5] << 16 | head[6] << 8 | head[7]);
                    uint requestSession = (uint)(head[12] << 24 | head[13] << 16 | head[14] << 8 | head[15]);
                    ushort num = (ushort)(head[16] << 8 | head[17]);
                    var payload = ReadExactly(stream, head[18] << 8 | head[19]);
                    ushort tag = (ushort)(opCode >> 16);
                    bool write = (opCode & 0x0F) == 1;

                    if (tag == 0xFF00)
                    {
                        string given = Encoding.UTF8.GetString(payload, 4, Math.Max(0, payload.Length - 5));
                        bool accepted = given == credentials;
                        if (accepted)
                        {
                            session = (uint)Interlocked.Increment(ref lastSession);
                            lock (connections)
                            {
                                connections.Add(stream);
                            }
                        }
                        Write(stream, opCode, Reply, session, num, new byte[] { (byte)(accepted ? 1 : 0), 0, 0, 7 });
                        continue;
                    }

                    if (session == 0 || requestSession != session)
                    {
                        Write(stream, opCode, Error, session, num, new byte[] { 0x20 });
                        continue;
                    }
                    byte[] answer = Answer(tag, write, num, payload);
                    Write(stream, opCode, answer == null ? Error : Reply, session, num, answer ?? new byte[] { 0x40 });
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                lock (connections)
                {
                    connections.Remove(stream);
                }
            }
        }

        private byte[] Answer(ushort tag, bool write, ushort num, byte[] payload)
        {
            switch (tag)
            {
                case 0xD101:
                    return new byte[] { 1 };
                case 0x002F:
                    return Encoding.ASCII.GetBytes(SoftwareVersion + "\0");
                case 0xD110:
                    return DeviceConfig;
                case 0x0019:
                    if (!CameraNames.TryGetValue(num, out string name))
                    {
                        return null;
                    }
                    return Encoding.BigEndianUnicode.GetBytes(name + "\0");
                case 0xD116:
                    lock (Mappings)
                    {
                        return write ? StoreMappings(payload) : ReadMappings(num);
                    }
                default:
                    return null;
            }
        }

        // A write holds one DeviceGroup record (0x2000) per device; each is kept under its DeviceId
        // (0x2001) and replaces what that device had.
        private byte[] StoreMappings(byte[] payload)
        {
            for (int at = 0; at + 4 <= payload.Length;)
            {
                int length = payload[at] << 8 | payload[at + 1];
                if ((payload[at + 2] << 8 | payload[at + 3]) == 0x2000)
                {
                    for (int inner = at + 4; inner + 4 <= at + length;)
                    {
                        int innerLength = payload[inner] << 8 | payload[inner + 1];
                        if ((payload[inner + 2] << 8 | payload[inner + 3]) == 0x2001)
                        {
                            var record = new byte[length];
                            Array.Copy(payload, at, record, 0, length);
                            Mappings[(ushort)(payload[inner + 4] << 8 | payload[inner + 5])] = record;
                            break;
                        }
                        inner += innerLength;
                    }
                }
                at += length;
            }
            return new byte[0];
        }

        private byte[] ReadMappings(ushort deviceId)
        {
            var all = new MemoryStream();
            foreach (var entry in Mappings)
            {
                if (deviceId == 0 || entry.Key == deviceId)
                {
                    all.Write(entry.Value, 0, entry.Value.Length);
                }
            }
            return all.ToArray();
        }

        // A configuration tag: length (of the whole tag), tag, value; big-endian.
        private static void WriteTag(Stream stream, ushort tag, byte[] value)
        {
            stream.Write(UShort((ushort)(value.Length + 4)), 0, 2);
            stream.Write(UShort(tag), 0, 2);
            stream.Write(value, 0, value.Length);
        }

        private static byte[] UShort(ushort value) => new[] { (byte)(value >> 8), (byte)value };

        private static void Write(Stream stream, uint opCode, byte action, uint session, ushort num, byte[] payload)
        {
            int total = 20 + payload.Length;
            var frame = new byte[total];
            frame[0] = 3;
            frame[2] = (byte)(total >> 8);
            frame[3] = (byte)total;
            frame[4] = (byte)(opCode >> 24);
            frame[5] = (byte)(opCode >> 16);
            frame[6] = (byte)(opCode >> 8);
            frame[7] = (byte)opCode;
            frame[8] = action;
            frame[12] = (byte)(session >> 24);
            frame[13] = (byte)(session >> 16);
            frame[14] = (byte)(session >> 8);
            frame[15] = (byte)session;
            frame[16] = (byte)(num >> 8);
            frame[17] = (byte)num;
            frame[18] = (byte)(payload.Length >> 8);
            frame[19] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, 20, payload.Length);
            lock (stream)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return buffer;
        }
    }
}
