// Stand-in for Serilog.Sinks.File.Header (package not served): writes a header at the top of a log
// file through the file sink's lifecycle hooks.
using System.Text;

namespace Serilog.Sinks.File.Header;

/// <summary>
/// Writes the text of <c>headerFactory</c> when a log file is opened: into every new (empty) file,
/// or into every opened file when <c>alwaysWriteHeader</c> is set.
/// </summary>
public class HeaderWriter : FileLifecycleHooks
{
    private readonly Func<string> _headerFactory;
    private readonly bool _alwaysWriteHeader;

    public HeaderWriter(Func<string> headerFactory, bool alwaysWriteHeader = false)
    {
        _headerFactory = headerFactory ?? throw new ArgumentNullException(nameof(headerFactory));
        _alwaysWriteHeader = alwaysWriteHeader;
    }

    public override Stream OnFileOpened(string path, Stream underlyingStream, Encoding encoding)
    {
        if (_alwaysWriteHeader || underlyingStream.Length == 0)
        {
            // The stream stays open for the sink, so the writer is flushed but not disposed.
            var writer = new StreamWriter(underlyingStream, encoding, 1024, leaveOpen: true);
            writer.WriteLine(_headerFactory());
            writer.Flush();
            underlyingStream.Flush();
        }

        return base.OnFileOpened(path, underlyingStream, encoding);
    }
}
