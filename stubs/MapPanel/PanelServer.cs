// Stand-in for a MAP panel (a device), plain (non-SSH) mode on 127.0.0.1: the real-time socket
// (authentication, heartbeat, status requests, commands and the events they cause, database
// connection grants) and the user-database socket (login with the granted key, the RPC text
// commands on panel users). Framing: ushort type, uint length, payload, big-endian; what the
// panel sends has bit 0x8000 set. Payload layouts: the table at the top of 066's RTSocket.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Core;

namespace MapPanel
{
    public sealed class PanelServer : IDisposable
    {
        private const ushort Reply = 0x8000;
        private const ushort RpcCommand = 0x0100, DatabaseLogin = 0x0101;

        private readonly TcpListener m_RealTime;
        private readonly TcpListener m_UserDatabase;
        private readonly string m_UserID;
        private readonly string m_Passcode;
        private readonly List<TcpClient> m_Clients = new List<TcpClient>();
        private readonly List<string> m_GrantedKeys = new List<string>();
        private readonly Random m_Random = new Random();
        /// <summary>The real-time connections (each gets the events), with their write locks.</summary>
        private readonly List<NetworkStream> m_RealTimeStreams = new List<NetworkStream>();

        public readonly Panel Panel = new Panel();

        /// <summary>Port 0 takes a free port (see RealTimePort / UserDatabasePort).</summary>
        public PanelServer(int realTimePort, int userDatabasePort, string userID, string passcode)
        {
            m_UserID = userID;
            m_Passcode = passcode;
            m_RealTime = Listen(realTimePort, ServeRealTime);
            m_UserDatabase = Listen(userDatabasePort, ServeUserDatabase);
        }

        public int RealTimePort
        {
            get { return ((IPEndPoint)m_RealTime.LocalEndpoint).Port; }
        }

        public int UserDatabasePort
        {
            get { return ((IPEndPoint)m_UserDatabase.LocalEndpoint).Port; }
        }

        /// <summary>Drops every open connection, as a panel that goes off the network.</summary>
        public void DropConnections()
        {
            lock (m_Clients)
            {
                foreach (TcpClient client in m_Clients)
                    client.Close();
                m_Clients.Clear();
            }
        }

        private TcpListener Listen(int port, Action<NetworkStream> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        lock (m_Clients)
                            m_Clients.Add(client);
                        new Thread(() => Serve(client, serve)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                    // listener stopped
                }
                catch (ObjectDisposedException)
                {
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(TcpClient client, Action<NetworkStream> serve)
        {
            try
            {
                serve(client.GetStream());
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException || e is EndOfStreamException))
                    Console.WriteLine("Panel stand-in: " + e.Message);
            }
            finally
            {
                client.Close();
            }
        }

        #region Framing

        private static KeyValuePair<ushort, byte[]> Read(Stream stream)
        {
            byte[] header = ReadExactly(stream, 6);
            int length = (header[2] << 24) | (header[3] << 16) | (header[4] << 8) | header[5];
            return new KeyValuePair<ushort, byte[]>((ushort)((header[0] << 8) | header[1]), ReadExactly(stream, length));
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int offset = 0; offset < count;)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                    throw new EndOfStreamException();
                offset += read;
            }
            return buffer;
        }

        private static void Write(NetworkStream stream, ushort type, params byte[][] fields)
        {
            List<byte> data = new List<byte>();
            foreach (byte[] field in fields)
                data.AddRange(field);
            byte[] bytes = new byte[6 + data.Count];
            bytes[0] = (byte)(type >> 8);
            bytes[1] = (byte)type;
            bytes[2] = (byte)(data.Count >> 24);
            bytes[3] = (byte)(data.Count >> 16);
            bytes[4] = (byte)(data.Count >> 8);
            bytes[5] = (byte)data.Count;
            data.CopyTo(bytes, 6);
            lock (stream)
                stream.Write(bytes, 0, bytes.Length);
        }

        private static byte[] Bytes(params byte[] bytes)
        {
            return bytes;
        }

        private static byte[] Text(string text)
        {
            return Encoding.UTF8.GetBytes(text + "\0");
        }

        private static string[] Texts(byte[] data, int offset)
        {
            return Encoding.UTF8.GetString(data, offset, data.Length - offset).TrimEnd('\0').Split('\0');
        }

        private static byte[] Part(byte[] data, int offset, int count)
        {
            byte[] part = new byte[count];
            Array.Copy(data, offset, part, 0, count);
            return part;
        }

        #endregion

        #region Real-time socket

        private void ServeRealTime(NetworkStream stream)
        {
            bool authenticated = false;
            try
            {
                while (true)
                {
                    KeyValuePair<ushort, byte[]> packet = Read(stream);
                    CommandTypes command = (CommandTypes)packet.Key;
                    byte[] payload = packet.Value;

                    if (command == CommandTypes.AuthenticatePasscode || command == CommandTypes.AuthenticatePasscodeDialup)
                    {
                        string[] login = Texts(payload, 0);
                        authenticated = login.Length >= 2 && login[0] == m_UserID && login[1] == m_Passcode;
                        Write(stream, (ushort)(Reply | packet.Key), authenticated
                            ? Bytes((byte)AckTypes.ACK, 0)
                            : Bytes((byte)AckTypes.DNAK, (byte)AuthenticationErrorCodeTypes.InvalidLogin));
                        if (authenticated)
                            lock (m_RealTimeStreams)
                                m_RealTimeStreams.Add(stream);
                    }
                    else if (authenticated)
                        RealTimeCommand(stream, command, payload);
                }
            }
            finally
            {
                lock (m_RealTimeStreams)
                    m_RealTimeStreams.Remove(stream);
            }
        }

        private void RealTimeCommand(NetworkStream stream, CommandTypes command, byte[] payload)
        {
            ushort reply = (ushort)(Reply | (ushort)command);
            lock (Panel.Sync)
            {
                switch (command)
                {
                    case CommandTypes.Heartbeat:
                    case CommandTypes.SetHeartbeatPeriod:
                        Write(stream, reply);
                        break;
                    case CommandTypes.RequestPanelStatus:
                        Write(stream, reply, Bytes((byte)PanelStatusTypes.RefreshRequestCompleted));
                        break;
                    case CommandTypes.RequestBusyStatus:
                        Write(stream, reply, Bytes((byte)BusyStatusTypes.NotBusy));
                        break;
                    case CommandTypes.RequestSystemTime:
                        {
                            DateTime now = DateTime.Now + Panel.TimeOffset;
                            Write(stream, reply, Bytes((byte)(now.Year >> 8), (byte)now.Year, (byte)now.Month, (byte)now.Day,
                                (byte)now.Hour, (byte)now.Minute, (byte)now.Second));
                        }
                        break;
                    case CommandTypes.SetSystemTime:
                        Panel.TimeOffset = new DateTime((payload[0] << 8) | payload[1], payload[2], payload[3], payload[4], payload[5], payload[6]) - DateTime.Now;
                        Console.WriteLine("Panel stand-in: system time set to {0:yyyy-MM-dd HH:mm:ss}", DateTime.Now + Panel.TimeOffset);
                        break;
                    case CommandTypes.RequestPendingAlarmStatus:
                        // a point in alarm is a pending alarm: an alarm event each (066 decodes no reply of its own
                        // to this request, so with no alarm nothing is sent)
                        foreach (KeyValuePair<string, Panel.Point> point in Panel.Points)
                            if (point.Value.LogicalState == (byte)LogicalStateTypes.Alarm)
                                Write(stream, (ushort)(Reply | (ushort)EventMessageTypes.AlarmPoint), Bytes((byte)ConditionTypes.Active), Part(payload, 0, 8), Siid(point.Key));
                        break;
                    case CommandTypes.RequestAreaStatus:
                        {
                            Panel.Area area;
                            if (Panel.Areas.TryGetValue(Panel.Key(Part(payload, 0, 8)), out area))
                                Write(stream, reply, Part(payload, 0, 8), Bytes(area.ArmingState, area.ReadyToArm, 0, 0, 0,
                                    (byte)Bypassed(Part(payload, 0, 8)).Count, area.Mode, 0, 0, 0, 0, 0, 0));
                        }
                        break;
                    case CommandTypes.RequestPointStatus:
                        {
                            Panel.Point point;
                            if (Panel.Points.TryGetValue(Panel.Key(Part(payload, 0, 8)), out point))
                                Write(stream, reply, Part(payload, 0, 8), Bytes(0, point.LogicalState, 0, 0, 0, 0));
                        }
                        break;
                    case CommandTypes.RequestOutputStatus:
                        {
                            Panel.Output output;
                            if (Panel.Outputs.TryGetValue(Panel.Key(Part(payload, 0, 8)), out output))
                                Write(stream, reply, Part(payload, 0, 8), Bytes(0, 0, 0, output.Pattern));
                        }
                        break;
                    case CommandTypes.RequestBypassStatus:
                        {
                            List<byte[]> fields = new List<byte[]> { Bytes(0), Part(payload, 0, 8) };
                            foreach (byte[] point in Bypassed(Part(payload, 0, 8)))
                            {
                                fields.Add(point);
                                fields.Add(Bytes(1));
                            }
                            Write(stream, reply, fields.ToArray());
                        }
                        break;
                    case CommandTypes.RequestBlockStatus:
                        {
                            List<byte[]> fields = new List<byte[]> { Bytes(0), Part(payload, 0, 8) };
                            foreach (KeyValuePair<string, Panel.Point> point in Panel.Points)
                                if (point.Value.Blocked)
                                    fields.Add(Siid(point.Key));
                            Write(stream, reply, fields.ToArray());
                        }
                        break;
                    case CommandTypes.Arm:
                        {
                            Panel.Area area;
                            if (Panel.Areas.TryGetValue(Panel.Key(Part(payload, 1, 8)), out area))
                            {
                                ArmConditionTypes condition = (ArmConditionTypes)payload[0];
                                area.ArmingState = (byte)(condition == ArmConditionTypes.Disarm ? ArmingStateTypes.Disarmed
                                    : condition.ToString().Contains("Instant") ? ArmingStateTypes.Instant : ArmingStateTypes.Delayed);
                                // armed: ready to disarm; disarmed: ready to arm (all instant, all delay)
                                area.ReadyToArm = (byte)(condition == ArmConditionTypes.Disarm ? 0x03 : 0x04);
                                Event(EventMessageTypes.ArmingStateChange, Bytes(area.ArmingState, area.ReadyToArm), Part(payload, 1, 8));
                            }
                        }
                        break;
                    case CommandTypes.BypassPoint:
                    case CommandTypes.BlockPoint:
                        {
                            Panel.Point point;
                            if (Panel.Areas.ContainsKey(Panel.Key(Part(payload, 1, 8))) && Panel.Points.TryGetValue(Panel.Key(Part(payload, 9, 8)), out point))
                            {
                                bool on = payload[0] == (byte)ConditionTypes.Active;
                                if (command == CommandTypes.BypassPoint)
                                    point.Bypassed = on;
                                else
                                    point.Blocked = on;
                                Event(command == CommandTypes.BypassPoint ? EventMessageTypes.Bypass : EventMessageTypes.BlockedPoint,
                                    Bytes(payload[0]), Part(payload, 1, 8), Part(payload, 9, 8));
                            }
                        }
                        break;
                    case CommandTypes.ChangeOutputState:
                        {
                            Panel.Output output;
                            if (Panel.Outputs.TryGetValue(Panel.Key(Part(payload, 1, 8)), out output))
                            {
                                output.Pattern = payload[0];
                                Event(EventMessageTypes.OutputState, Bytes(payload[0]), Part(payload, 1, 8));
                            }
                        }
                        break;
                    case CommandTypes.GetSystemUserState:
                        {
                            KeyValuePair<bool, string> user;
                            if (Panel.SystemUsers.TryGetValue(payload[0], out user))
                                Write(stream, reply, Bytes(payload[0], (byte)(user.Key ? UserStateTypes.Active : UserStateTypes.NotActive)));
                            else
                                Write(stream, reply, Bytes(payload[0], (byte)UserStateTypes.Fail));
                        }
                        break;
                    case CommandTypes.SetSystemUserState:
                    case CommandTypes.SetSystemUserPasscode:
                        {
                            KeyValuePair<bool, string> user;
                            bool known = Panel.SystemUsers.TryGetValue(payload[0], out user);
                            if (known)
                                Panel.SystemUsers[payload[0]] = command == CommandTypes.SetSystemUserState
                                    ? new KeyValuePair<bool, string>(payload[1] == (byte)ActiveStateTypes.Active, user.Value)
                                    : new KeyValuePair<bool, string>(user.Key, Texts(payload, 1)[0]);
                            Write(stream, reply, Bytes(payload[0], (byte)(known ? AckTypes.ACK : AckTypes.DNAK)));
                        }
                        break;
                    case CommandTypes.GetSystemUserPasscode:
                        {
                            KeyValuePair<bool, string> user;
                            bool known = Panel.SystemUsers.TryGetValue(payload[0], out user);
                            Write(stream, reply, Bytes(payload[0], (byte)(known ? AckTypes.ACK : AckTypes.DNAK)), Text(known ? user.Value : String.Empty));
                        }
                        break;
                    case CommandTypes.RequestCurrentConfigPath:
                        Write(stream, reply, Text("/config/panel.xml"));
                        break;
                    case CommandTypes.FileReadRequest:
                        if (Texts(payload, 0)[0] == "/config/panel.xml")
                            Write(stream, reply, Bytes((byte)FileReadStatusTypes.Success), Encoding.UTF8.GetBytes(ConfigFile()));
                        else
                            Write(stream, reply, Bytes((byte)FileReadStatusTypes.Failed));
                        break;
                    case CommandTypes.UserDatabaseConnectionRequest:
                        {
                            string key = m_Random.Next(100000000, 999999999).ToString();
                            lock (m_GrantedKeys)
                                m_GrantedKeys.Add(key);
                            Write(stream, reply, Bytes((byte)DatabaseConnectionTypes.Granted), Text(key));
                        }
                        break;
                    case CommandTypes.HistoryDatabaseConnectionRequest:
                    case CommandTypes.LanguageDatabaseConnectionRequest:
                    case CommandTypes.ReportingFormatDatabaseConnectionRequest:
                        // this stand-in has only the user database
                        Write(stream, reply, Bytes((byte)DatabaseConnectionTypes.NotGranted), Text(String.Empty));
                        break;
                    default:
                        Console.WriteLine("Panel stand-in: command {0} not supported", command);
                        break;
                }
            }
        }

        private List<byte[]> Bypassed(byte[] area)
        {
            List<byte[]> points = new List<byte[]>();
            foreach (KeyValuePair<string, Panel.Point> point in Panel.Points)
                if (point.Value.Bypassed)
                    points.Add(Siid(point.Key));
            return points;
        }

        private static byte[] Siid(string key)
        {
            string[] hex = key.Split('-');
            byte[] siid = new byte[hex.Length];
            for (int i = 0; i < hex.Length; i++)
                siid[i] = System.Convert.ToByte(hex[i], 16);
            return siid;
        }

        /// <summary>Sends an event to every signed-in real-time connection.</summary>
        private void Event(EventMessageTypes type, params byte[][] fields)
        {
            lock (m_RealTimeStreams)
                foreach (NetworkStream stream in m_RealTimeStreams)
                {
                    try
                    {
                        Write(stream, (ushort)(Reply | (ushort)type), fields);
                    }
                    catch (IOException)
                    {
                        // that connection is gone
                    }
                }
        }

        private string ConfigFile()
        {
            StringBuilder xml = new StringBuilder("<panel>");
            foreach (string siid in Panel.Siids())
                xml.AppendFormat("<item siid=\"{0}\"/>", siid);
            return xml.Append("</panel>").ToString();
        }

        #endregion

        #region User database socket

        private void ServeUserDatabase(NetworkStream stream)
        {
            bool loggedIn = false;
            bool locked = false;
            while (true)
            {
                KeyValuePair<ushort, byte[]> packet = Read(stream);
                if (packet.Key == DatabaseLogin)
                {
                    string text = Texts(packet.Value, 0)[0];
                    lock (m_GrantedKeys)
                    {
                        string key = m_GrantedKeys.Find(k => text.StartsWith(k, StringComparison.Ordinal));
                        loggedIn = key != null;
                        m_GrantedKeys.Remove(key);
                    }
                    Write(stream, Reply | DatabaseLogin, Bytes((byte)(loggedIn ? 1 : 0)));
                }
                else if (packet.Key == RpcCommand || packet.Key == 0x0001)
                {
                    List<string> rows = loggedIn ? Rpc(Texts(packet.Value, 0)[0], ref locked) : new List<string> { "NOT_AUTHORIZED" };
                    foreach (string row in rows)
                        Write(stream, Reply | RpcCommand, Text(row));
                }
            }
        }

        /// <summary>
        /// One RPC text command, e.g. GetUser("base64");, on the panel users; returns the reply
        /// lines: data rows then END_OF_DATA, or one status.
        /// </summary>
        private List<string> Rpc(string command, ref bool locked)
        {
            int open = command.IndexOf('(');
            int close = command.LastIndexOf(')');
            if (open < 0 || close < open)
                return new List<string> { "ERROR::CMN::ERR_MISSING_ARGUMENTS" };
            string name = command.Substring(0, open).Trim();
            string args = command.Substring(open + 1, close - open - 1);
            string key = FirstField(args);

            lock (Panel.Sync)
            {
                switch (name)
                {
                    case "LockDatabase":
                        if (locked)
                            return new List<string> { "DATABASE_IN_USE" };
                        locked = true;
                        return new List<string> { "OK" };
                    case "UnlockDatabase":
                        if (!locked)
                            return new List<string> { "NOT_LOCKED" };
                        locked = false;
                        return new List<string> { "OK" };
                    case "GetAllUsers":
                        {
                            List<string> rows = new List<string>(Panel.Users.Values);
                            rows.Add("END_OF_DATA");
                            return rows;
                        }
                    case "GetUser":
                        return Panel.Users.ContainsKey(key)
                            ? new List<string> { Panel.Users[key], "END_OF_DATA" }
                            : new List<string> { "RECORD_NOT_FOUND" };
                    case "AddUser":
                    case "ModifyUser":
                    case "DeleteUser":
                        if (!locked)
                            return new List<string> { "NOT_LOCKED" };
                        if (name == "AddUser")
                        {
                            if (Panel.Users.ContainsKey(key))
                                return new List<string> { "RECORD_EXISTS" };
                            Panel.Users[key] = args;
                        }
                        else if (!Panel.Users.ContainsKey(key))
                            return new List<string> { "RECORD_NOT_FOUND" };
                        else if (name == "ModifyUser")
                            Panel.Users[key] = args;
                        else
                            Panel.Users.Remove(key);
                        return new List<string> { "OK" };
                    default:
                        return new List<string> { "NOT_IMPLEMENTED" };
                }
            }
        }

        private static string FirstField(string args)
        {
            int comma = args.IndexOf(',');
            return (comma < 0 ? args : args.Substring(0, comma)).Trim().Trim('"');
        }

        #endregion

        public void Dispose()
        {
            m_RealTime.Stop();
            m_UserDatabase.Stop();
            DropConnections();
        }
    }
}
