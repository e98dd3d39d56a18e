// Stand-in for a MAP5000 panel's REST API: see Map5000PanelHost.cs for what it does and how it is
// started and configured.
namespace Stubs.Map5000Panel;

internal static class Program
{
    private static void Main(string[] args)
    {
        var app = Map5000PanelHost.Create(args);
        app.Start();
        Console.WriteLine($"Panel certificate thumbprint: {Map5000PanelHost.Thumbprint(app)}");
        app.WaitForShutdown();
    }
}
