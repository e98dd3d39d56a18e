// Stand-in for the Pr22.Task types of the Pr22 passport-reader SDK (see DocumentReaderDevice.cs): task
// descriptions that list what to scan and what to read, and the control of a running scan.
using Pr22.Imaging;
using Pr22.Processing;

namespace Pr22.Task;

public class DocScannerTask
{
    public List<Light> Lights { get; } = new();

    public DocScannerTask Add(Light light)
    {
        Lights.Add(light);
        return this;
    }
}

public class EngineTask
{
    public List<(FieldSource Source, FieldId Id)> Fields { get; } = new();

    public EngineTask Add(FieldSource source, FieldId id)
    {
        Fields.Add((source, id));
        return this;
    }
}

/// <summary>
/// Control of a scan started with DocScanner.StartScanning.
/// </summary>
public class TaskControl
{
    private readonly ManualResetEventSlim _finished = new(false);

    public void Stop() => _finished.Set();

    public void Wait() => _finished.Wait();
}
