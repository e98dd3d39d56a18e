// Stand-in for Pr22.DocumentReaderDevice of the Pr22 passport-reader SDK (a .NET wrapper over a Windows scanner
// driver). Plain device stand-in: no reader is attached here, so the device list is empty, opening a device fails
// with NoSuchDevice and the scanner and engine report DeviceIsDisconnected. The project's own mocks
// (DevicesMock settings) stand in for a scanned document.
using Pr22.Events;
using Pr22.Exceptions;
using Pr22.Imaging;
using Pr22.Processing;
using Pr22.Task;

namespace Pr22;

public class DocumentReaderDevice : IDisposable
{
    private string _deviceName;

    public DocumentReaderDevice()
    {
        Scanner = new DocScanner(this);
        Engine = new Engine(this);
    }

    public event EventHandler<ConnectionEventArgs> Connection;

    public event EventHandler<PageEventArgs> ScanFinished;

    public DocScanner Scanner { get; }

    public Engine Engine { get; }

    /// <summary>
    /// Names of the readers the driver reports; none is attached to this stand-in.
    /// </summary>
    public static List<string> GetDeviceList() => new();

    public DocumentReaderDevice UseDevice(string deviceName)
    {
        if (!GetDeviceList().Contains(deviceName))
        {
            throw new NoSuchDevice($"No document reader named '{deviceName}' is attached");
        }

        _deviceName = deviceName;
        Connection?.Invoke(this, new ConnectionEventArgs(GetDeviceList().IndexOf(deviceName)));
        return this;
    }

    public void Close() => _deviceName = null;

    public void Dispose() => Close();

    internal void EnsureConnected()
    {
        if (_deviceName is null)
        {
            throw new DeviceIsDisconnected("No document reader is in use");
        }
    }
}

/// <summary>
/// Scanning part of the reader.
/// </summary>
public class DocScanner
{
    private readonly DocumentReaderDevice _device;

    internal DocScanner(DocumentReaderDevice device) => _device = device;

    public TaskControl StartScanning(DocScannerTask task, PagePosition pagePosition)
    {
        _device.EnsureConnected();
        return new TaskControl();
    }

    public Page GetPage(int index)
    {
        _device.EnsureConnected();
        throw new NoDataAvailable($"Page {index} has not been scanned");
    }
}

/// <summary>
/// Analysis (OCR) part of the reader.
/// </summary>
public class Engine : IDisposable
{
    private readonly DocumentReaderDevice _device;

    internal Engine(DocumentReaderDevice device) => _device = device;

    public Document Analyze(Page page, EngineTask task)
    {
        _device.EnsureConnected();
        return page.Analyze(task);
    }

    public void Dispose()
    {
    }
}
