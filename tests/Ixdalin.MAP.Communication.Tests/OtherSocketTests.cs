using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;
using Xunit;

namespace Ixdalin.MAP.Communication.Tests
{
    /// <summary>
    /// History database, LSN discovery and the HTTP socket against local listeners.
    /// </summary>
    public class OtherSocketTests
    {
        [Fact]
        public void HistoryDatabase_ExportAsRpc_RowsBetweenLockAndUnlock()
        {
            using (FakePanel panel = new FakePanel((type, data) =>
            {
                string command = Encoding.UTF8.GetString(data).TrimEnd('\0');
                if (command == "ExportAsRPC();")
                    return new[] { FakePanel.Rpc("AddEvent(1);"), FakePanel.Rpc("AddEvent(2);"), FakePanel.Rpc("END_OF_DATA") };
                return new[] { FakePanel.Rpc("OK") };
            }))
            {
                HistoryDBSocket socket = new HistoryDBSocket();
                socket.Timeout = 5000;
                socket.Open("127.0.0.1", panel.Port);

                string export = socket.ExportAsRPC("key");
                socket.Close();

                Assert.Equal("AddEvent(1);\x05" + "AddEvent(2);", export);
                Assert.Equal(new[] { "LockDatabase();", "ExportAsRPC();", "UnlockDatabase();" }, panel.Commands());
            }
        }

        [Fact]
        public void Discovery_PeripheralBusFullList()
        {
            const ulong busSiid = 0x0102100F00010002;
            using (FakePanel panel = new FakePanel((type, data) => new[]
            {
                FakePanel.Frame(0x82, FakePanel.Join(data, Encoding.UTF8.GetBytes("DCI,1234,3\rIUI,5678,4\r")))
            }))
            {
                DiscoverySocket socket = new DiscoverySocket();
                BusListReceivedEventArgs list = null;
                ManualResetEvent received = new ManualResetEvent(false);
                socket.BusListReceived += (sender, e) => { list = e; received.Set(); };
                socket.Open("127.0.0.1", panel.Port);

                socket.RequestPeripheralBusFullList(busSiid);
                Assert.True(received.WaitOne(5000));
                socket.Close();

                KeyValuePair<ushort, byte[]> request = panel.Received.First();
                Assert.Equal(2, request.Key);
                Assert.Equal(new byte[] { 0x01, 0x02, 0x10, 0x0F, 0x00, 0x01, 0x00, 0x02 }, request.Value);
                Assert.Equal(DiscoverySocket.ListTypes.FullList, list.ListType);
                Assert.Equal(DiscoverySocket.BusTypes.PeripheralBus, list.BusType);
                Assert.Equal(new[] { "1234/3", "5678/4" }, list.BusDevices.Select(d => d.SerialNumber + "/" + d.BusAddress));
            }
        }

        [Fact]
        public void Discovery_QueryChanges_NamesTheChangedBuses()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Frame(0x81, new byte[] { 11, 2 }) }))
            {
                DiscoverySocket socket = new DiscoverySocket();
                QueryChangesReceivedEventArgs changes = null;
                ManualResetEvent received = new ManualResetEvent(false);
                socket.QueryChangesReceived += (sender, e) => { changes = e; received.Set(); };
                socket.Open("127.0.0.1", panel.Port);

                socket.RequestChanges();
                Assert.True(received.WaitOne(5000));
                socket.Close();

                Assert.Empty(panel.Received.First().Value);
                Assert.Equal(new[] { DiscoverySocket.DeviceTypes.FirstLSNiBus, DiscoverySocket.DeviceTypes.SecondPeripheralBus }, changes.DeviceTypes.ToArray());
            }
        }

        [Fact]
        public void Discovery_ListWithoutBusSiid_IsBadData()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Frame(0x84, new byte[] { 1, 2, 3 }) }))
            {
                DiscoverySocket socket = new DiscoverySocket();
                Packet bad = null;
                ManualResetEvent reported = new ManualResetEvent(false);
                socket.BadDataReceived += (sender, packet) => { bad = packet; reported.Set(); };
                socket.Open("127.0.0.1", panel.Port);

                socket.RequestLSNiBusFullList(1);
                Assert.True(reported.WaitOne(5000));
                socket.Close();

                Assert.Equal(3, bad.DataLength);
            }
        }

        [Fact]
        public void SiidText_RoundTripsThroughItsWireBytes()
        {
            byte[] bytes = Protocol.Convert.SiidToByteArray("1.2.Point.000123.045");

            Assert.Equal(new byte[] { 1, 2, 0x10, 0x07, 0x00, 0x7B, 0x00, 0x2D }, bytes);
            Assert.Equal("1.2.Point.000123.045", Protocol.Convert.ByteArrayToSiid(bytes));
        }

        [Fact]
        public void LsnDiagnosticStatus_BlockAfterAnAutoDetectionStatusIsReadWhole()
        {
            byte[] data = { 2, (byte)LsnDiagnosticStructureTypes.AutoDetectionStatus, 0x01, 0x64,
                            10, (byte)LsnDiagnosticStructureTypes.Value, 0x00, 0x2A, (byte)LsnDiagnosticValueDataTypes.UInt, 0, 0, 0, 0x00, 0x00, 0x01, 0x2C };

            LSNDiagnosticStatusReceivedEventArgs status = new LSNDiagnosticStatusReceivedEventArgs("1.2.Point.000123.045", data);

            Assert.Equal(new[] { LsnDiagnosticStructureTypes.AutoDetectionStatus, LsnDiagnosticStructureTypes.Value }, status.Blocks.Select(b => b.StructureType).ToArray());
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x2C }, ((DiagnosticValue)status.Blocks.Last().Structure).Value);
        }

        [Fact]
        public void LsnDiagnosticValue_NanoReadingIsShownInNanoUnits()
        {
            byte[] data = { 10, (byte)LsnDiagnosticStructureTypes.Value, 0x00, 0x2A, (byte)LsnDiagnosticValueDataTypes.UInt, 0xF7,
                            (byte)LsnDiagnosticValueUnitTypes.Ampere, (byte)LsnDiagnosticValueDisplayHintTypes.Decimal1Digits, 0x00, 0x00, 0x04, 0xD2 };

            DiagnosticValue value = (DiagnosticValue)new LSNDiagnosticStatusReceivedEventArgs("1.2.Point.000123.045", data).Blocks.Single().Structure;
            Assert.NotEmpty(value.ValueString);

            Assert.Equal(LsnDiagnosticValueUnitTypes.Nanoampere, value.ConvertedUnit);
        }

        [Fact]
        public void HttpSocket_DownloadsTheBody_AndRefusesAnErrorStatus()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            List<string> requests = new List<string>();
            Thread server = new Thread(() =>
            {
                foreach (string reply in new[] { "HTTP/1.0 200 OK\r\nContent-Type: text/xml\r\n\r\n<MAP_Status><Panel_Label>MAP</Panel_Label></MAP_Status>", "HTTP/1.0 404 Not Found\r\n\r\n" })
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] buffer = new byte[4096];
                        requests.Add(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                        byte[] bytes = Encoding.UTF8.GetBytes(reply);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
            }) { IsBackground = true };
            server.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            HttpSocket http = new HttpSocket();
            http.Open("127.0.0.1", port);
            string body = http.DownloadString("/cgi-bin/get_panel_state");
            http.Close();
            http.Open("127.0.0.1", port);
            Assert.Throws<WebException>(() => http.DownloadString("/missing"));
            http.Close();
            listener.Stop();

            Assert.Equal("<MAP_Status><Panel_Label>MAP</Panel_Label></MAP_Status>", body);
            Assert.StartsWith("GET /cgi-bin/get_panel_state HTTP/1.0\r\n", requests[0]);
        }
    }
}
