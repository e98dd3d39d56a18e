using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text;
using Ixdalin.Ace.VisitorManagement.Card.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Win32.SafeHandles;
using Xunit;

namespace Ixdalin.Ace.VisitorManagement.Hardware.Tests;

/// <summary>
/// The serial card reader's line format, read by CardService from a pseudo-terminal that plays the reader.
/// </summary>
public class CardReaderRulesTests
{
    [Theory]
    // A full line after leading noise: card number and badge digits give CodeData, the serial number CodeData2.
    [InlineData("\u0002xx" + "MC" + "00000000000" + "0000ABCD" + "XX" + "0000000042" + "1234567890",
        "0000000042", "499602D20000002A", "000000000000ABCD")]
    // A short line: only CodeData2, and the card number is read back from its last 8 hex digits.
    [InlineData("D1" + "XXXXX" + "04A1B2C3D4E5F6" + "BCD",
        "3285509622", "0004A1B2C3D4E5F6", "0004A1B2C3D4E5F6")]
    // A short line whose serial number is not hex: the card comes without a card number.
    [InlineData("MC" + "00000000000" + "0000ABCZ" + "CSX", null, "000000000000ABCZ", "000000000000ABCZ")]
    public async Task ReadCard_ParsesReaderLine(string line, string cardNumber, string codeData, string codeData2)
    {
        using var reader = new PseudoTerminal();
        var cards = new BlockingCollection<Card.Model.Card>();
        var service = new CardService(NullLogger<CardService>.Instance);

        service.ReadCard(reader.DevicePath, cards.Add);
        try
        {
            Assert.Equal("ATI0\r\n", await reader.ReadAsync(6));
            reader.Write(line + "\n");

            Assert.True(cards.TryTake(out var card, TimeSpan.FromSeconds(5)));
            Assert.Equal(cardNumber, card.CardNumber);
            Assert.Equal(codeData, card.CodeData);
            Assert.Equal(codeData2, card.CodeData2);
        }
        finally
        {
            service.Disconnect();
        }
    }

    /// <summary>
    /// A Linux pseudo-terminal pair: the program opens DevicePath as its serial port, the test talks on the other end.
    /// </summary>
    private sealed class PseudoTerminal : IDisposable
    {
        private const int ReadWriteNoControllingTerminal = 0x2 | 0x100;
        private readonly FileStream _master;

        public PseudoTerminal()
        {
            var fd = posix_openpt(ReadWriteNoControllingTerminal);
            Assert.True(fd >= 0 && grantpt(fd) == 0 && unlockpt(fd) == 0);
            DevicePath = Marshal.PtrToStringAnsi(ptsname(fd));
            _master = new FileStream(new SafeFileHandle(fd, ownsHandle: true), FileAccess.ReadWrite, 1);
        }

        public string DevicePath { get; }

        public async Task<string> ReadAsync(int length)
        {
            var buffer = new byte[length];
            await _master.ReadExactlyAsync(buffer).AsTask().WaitAsync(TimeSpan.FromSeconds(5));
            return Encoding.ASCII.GetString(buffer);
        }

        public void Write(string text)
        {
            _master.Write(Encoding.ASCII.GetBytes(text));
            _master.Flush();
        }

        public void Dispose() => _master.Dispose();

        [DllImport("libc", SetLastError = true)]
        private static extern int posix_openpt(int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int grantpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlockpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr ptsname(int fd);
    }
}
