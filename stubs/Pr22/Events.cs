// Stand-in for the Pr22.Events event arguments of the Pr22 passport-reader SDK (see DocumentReaderDevice.cs).
namespace Pr22.Events;

public class ConnectionEventArgs : EventArgs
{
    public ConnectionEventArgs(int deviceNumber) => DeviceNumber = deviceNumber;

    public int DeviceNumber { get; }
}

public class PageEventArgs : EventArgs
{
    public PageEventArgs(int page) => Page = page;

    /// <summary>
    /// Index of the scanned page.
    /// </summary>
    public int Page { get; }
}
