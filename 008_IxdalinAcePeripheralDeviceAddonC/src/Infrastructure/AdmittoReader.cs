/*
 * Talks to the Admitto device over a 9600-baud, 8-data-bit, no-parity, one-stop-bit serial port.
 * Initialize builds the port and an observable that, on each DataReceived event, reads a line,
 * drops lines without MC or D1 and cuts everything before that prefix. ReadCodeDataAsync connects
 * a replayed copy of that pipeline, opens the port if needed, writes the request and returns the
 * first matching line. Dispose closes the port and returns the reader to the uninitialized state.
 */
using System.IO.Ports;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Infrastructure;

internal sealed class AdmittoReader : IAdmittoReader
{
    public static readonly string[] AllowedPrefixes = { "MC", "D1" };

    private SerialPort? _serialPort;
    private IObservable<string>? _cardObservable;

    public bool IsInitialized => _serialPort is not null;

    public void Initialize(string portName)
    {
        _serialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One)
        {
            Handshake = Handshake.None,
            WriteTimeout = 1000
        };

        IObservable<EventPattern<SerialDataReceivedEventArgs>> dataReceivedObservable
            = Observable.FromEventPattern<SerialDataReceivedEventHandler, SerialDataReceivedEventArgs>(
                h => _serialPort.DataReceived += h,
                h => _serialPort.DataReceived -= h);

        _cardObservable = dataReceivedObservable
            .Select(_ => _serialPort.ReadLine())
            .Where(data => AllowedPrefixes.Any(data.Contains))
            .Select(TrimUntilAllowedPrefixes);
    }

    public async Task<string> ReadCodeDataAsync(CancellationToken cancellationToken)
    {
        if (!IsInitialized) { throw new InvalidOperationException("Admitto reader not initialized"); }

        var subject = _cardObservable!.Replay();
        // Connecting before the write keeps a reply that arrives right after it from being missed;
        // disposing the connection at method exit removes the event handler.
        using var _ = subject.Connect();

        if (!_serialPort!.IsOpen) { _serialPort.Open(); }
        _serialPort.Write("ATI0\r\n");

        return await subject.FirstAsync().ToTask(cancellationToken);
    }

    private static string TrimUntilAllowedPrefixes(string line)
    {
        foreach (string allowedPrefix in AllowedPrefixes)
        {
            if (line.Contains(allowedPrefix))
            {
                // E.g. "xxMC1234" becomes "MC1234"; MC is checked before D1, and the first
                // occurrence is used.
                return line[line.IndexOf(allowedPrefix, StringComparison.Ordinal)..];
            }
        }
        return line;
    }

    public void Dispose()
    {
        if (_serialPort is not null)
        {
            if (_serialPort.IsOpen) { _serialPort.Close(); }
            _serialPort.Dispose();
            _serialPort = null;
        }
    }
}
