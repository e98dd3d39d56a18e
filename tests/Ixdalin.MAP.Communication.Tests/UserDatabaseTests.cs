using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;
using Ixdalin.MAP.Core;
using Xunit;

namespace Ixdalin.MAP.Communication.Tests
{
    /// <summary>
    /// The user-database RPC API of UserDBSocket (and the DatabaseSocket rules under it) against a
    /// local panel socket.
    /// </summary>
    public class UserDatabaseTests
    {
        private static readonly Guid UserGuid = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");

        private static string UserRow(Guid guid, string userId, string lastName)
        {
            return String.Format("\"{0}\",\"{1}\",\"{2}\",\"Ann\",1,\"en\",TRUE,2026-01-01,2027-01-01,30,FALSE,FALSE,FALSE,FALSE,FALSE",
                System.Convert.ToBase64String(guid.ToByteArray()), userId, lastName);
        }

        private static UserDBSocket Open(FakePanel panel)
        {
            UserDBSocket socket = new UserDBSocket();
            socket.Timeout = 5000;
            socket.Open("127.0.0.1", panel.Port);
            return socket;
        }

        [Fact]
        public void LoginThenGetAllUsers_RowsUntilEndOfData()
        {
            byte[] endOfData = FakePanel.Rpc("END_OF_DATA");
            using (FakePanel panel = new FakePanel((type, data) =>
            {
                if (type == 0x0101)
                    return new[] { FakePanel.Frame(0x8101, new byte[] { 1 }) };
                // two rows in one write, the end marker split over two writes
                return new[]
                {
                    FakePanel.Join(FakePanel.Rpc(UserRow(UserGuid, "000042", "Smith")), FakePanel.Rpc(UserRow(Guid.Empty, "000043", "Jones"))),
                    endOfData.Take(4).ToArray(),
                    endOfData.Skip(4).ToArray()
                };
            }))
            {
                UserDBSocket socket = Open(panel);
                DatabaseSocket.DatabaseLoginTypes login = DatabaseSocket.DatabaseLoginTypes.NotSuccessful;
                ManualResetEvent loggedIn = new ManualResetEvent(false);
                socket.DatabaseLoginReceived += (sender, e) => { login = e.LoginType; loggedIn.Set(); };

                socket.DatabaseLogin("KEY123", "RPS1");
                Assert.True(loggedIn.WaitOne(5000));
                Assert.Equal(DatabaseSocket.DatabaseLoginTypes.Successful, login);

                List<User> users = socket.GetAllUsers();
                socket.Close();

                Assert.Equal(new[] { "Smith", "Jones" }, users.Select(u => u.LastName));
                Assert.Equal(UserGuid, users[0].Guid);
                Assert.Equal(UserTypes.Installer, users[0].UserType);
                Assert.Equal("KEY123RPS1\0", Encoding.UTF8.GetString(panel.Received.First().Value));
                Assert.Equal(new[] { "GetAllUsers();" }, panel.Commands());
            }
        }

        [Fact]
        public void AddUser_LocksSendsAndUnlocks()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Rpc("OK") }))
            {
                UserDBSocket socket = Open(panel);
                User user = new User { Guid = UserGuid, UserID = "42", LastName = "Smith", FirstName = "Ann", UserType = UserTypes.Installer, Language = "en" };

                ResponseTypes result = socket.AddUser(user, "lock-1");
                socket.Close();

                Assert.Equal(ResponseTypes.Success, result);
                List<string> commands = panel.Commands();
                Assert.Equal(3, commands.Count);
                Assert.Equal("LockDatabase();", commands[0]);
                Assert.StartsWith("AddUser(\"" + System.Convert.ToBase64String(UserGuid.ToByteArray()) + "\",\"000042\",\"Smith\",\"Ann\",1,", commands[1]);
                Assert.Equal("UnlockDatabase();", commands[2]);
            }
        }

        [Fact]
        public void AddUser_LockRefused_NothingElseIsSent()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Rpc("RECORD_LOCKED") }))
            {
                UserDBSocket socket = Open(panel);

                ResponseTypes result = socket.AddUser(new User { Guid = UserGuid, UserID = "1" }, "lock-1");
                Thread.Sleep(200);
                socket.Close();

                Assert.Equal(ResponseTypes.RecordLocked, result);
                Assert.Equal(new[] { "LockDatabase();" }, panel.Commands());
            }
        }

        [Fact]
        public void ResetUserDatabase_SendsTheResetBetweenLockAndUnlock()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Rpc("OK") }))
            {
                UserDBSocket socket = Open(panel);

                ResponseTypes result = socket.ResetUserDatabase("lock-1");
                socket.Close();

                Assert.Equal(ResponseTypes.Success, result);
                Assert.Equal(new[] { "LockDatabase();", "ResetUserDatabase();", "UnlockDatabase();" }, panel.Commands());
            }
        }

        [Fact]
        public void GetUser_StatusReply_GivesNoUser()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Rpc("RECORD_NOT_FOUND") }))
            {
                UserDBSocket socket = Open(panel);

                User user = socket.GetUser(UserGuid);
                socket.Close();

                Assert.Null(user);
                Assert.Equal(new[] { "GetUser(\"" + System.Convert.ToBase64String(UserGuid.ToByteArray()) + "\");" }, panel.Commands());
            }
        }

        [Fact]
        public void GetAllHolidays_RowsOfUnknownFrequencyAreLeftOut()
        {
            string row = "\"AAAAAAAAAAAAAAAAAAAAAA==\",\"{0}\",2026-12-25,0,\"Friday\",{1},\"AAAAAAAAAAAAAAAAAAAAAA==\",2026-12-25,1,2026-01-01,2026-12-31";
            using (FakePanel panel = new FakePanel((type, data) => new[]
            {
                FakePanel.Rpc(String.Format(row, "Christmas", (int)HolidayFrequencyTypes.HolidayRecurring)),
                FakePanel.Rpc(String.Format(row, "Broken", "x")),
                FakePanel.Rpc("END_OF_DATA")
            }))
            {
                UserDBSocket socket = Open(panel);

                List<Holiday> holidays = socket.GetAllHolidays();
                socket.Close();

                Assert.Equal(new[] { "Christmas" }, holidays.Select(h => h.Name));
            }
        }

        [Fact]
        public void GetUserPasscodes_ReturnsThePasscodeThatTheLogMasks()
        {
            string row = "\"AAAAAAAAAAAAAAAAAAAAAA==\",\"" + System.Convert.ToBase64String(UserGuid.ToByteArray()) + "\",\"4711\",0,2026-01-01,2027-01-01,FALSE";
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Rpc(row), FakePanel.Rpc("END_OF_DATA") }))
            {
                UserDBSocket socket = Open(panel);

                List<Password> passcodes = socket.GetUserPasscodes(UserGuid);
                socket.Close();

                Assert.Equal("4711", Assert.Single(passcodes).Passcode);
            }
        }

        [Fact]
        public void NoReply_TimesOutWithTheResourceText()
        {
            using (FakePanel panel = new FakePanel((type, data) => new byte[0][]))
            {
                UserDBSocket socket = Open(panel);
                socket.Timeout = 300;

                TimeoutException ex = Assert.Throws<TimeoutException>(() => socket.GetAllUsers());
                socket.Close();

                Assert.Equal("Operation timeout error", ex.Message);
            }
        }

        [Fact]
        public void ExecuteRpcFile_ReportsProgressThenResult()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[]
            {
                FakePanel.Frame(0x8102, new byte[] { 0, 0, 0, 5, 0, 0, 1, 0 }),
                FakePanel.Rpc("OK")
            }))
            {
                UserDBSocket socket = Open(panel);
                RPCProgressReceivedEventArgs progress = null;
                ManualResetEvent progressed = new ManualResetEvent(false);
                socket.RPCProgressReceived += (sender, e) => { progress = e; progressed.Set(); };

                ResponseTypes result = socket.ExecuteRPCFile("/tmp/users.rpc");
                Assert.True(progressed.WaitOne(5000));
                socket.Close();

                Assert.Equal(ResponseTypes.Success, result);
                Assert.Equal(5, progress.CurrentLine);
                Assert.Equal(256, progress.TotalLines);
                Assert.Equal(new[] { "ExecuteRPCFile(\"/tmp/users.rpc\");" }, panel.Commands());
            }
        }

        [Fact]
        public void EmptyLoginReply_IsReportedAsBadData()
        {
            using (FakePanel panel = new FakePanel((type, data) => new[] { FakePanel.Frame(0x8101, new byte[0]) }))
            {
                UserDBSocket socket = Open(panel);
                Packet bad = null;
                ManualResetEvent reported = new ManualResetEvent(false);
                socket.BadDataReceived += (sender, packet) => { bad = packet; reported.Set(); };

                socket.DatabaseLogin("KEY", "RPS");
                Assert.True(reported.WaitOne(5000));
                socket.Close();

                Assert.Equal(0x8101, bad.MessageType);
                Assert.Equal(0, bad.DataLength);
            }
        }
    }
}
