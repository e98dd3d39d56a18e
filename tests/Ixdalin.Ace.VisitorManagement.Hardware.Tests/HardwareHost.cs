using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdalin.Ace.VisitorManagement.Hardware.Tests;

/// <summary>
/// The hardware service started as Program starts it, with the shipped appsettings.json, on a free local port.
/// </summary>
public abstract class HardwareHost : IAsyncLifetime
{
    private readonly string[] _settings;
    private IHost _host;

    protected HardwareHost(params string[] settings) => _settings = settings;

    public string BaseUrl { get; private set; }

    public HttpClient Client { get; private set; }

    public async Task InitializeAsync()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        BaseUrl = $"http://127.0.0.1:{port}";
        _host = Program.CreateHostBuilder(_settings.Append($"--urls={BaseUrl}").ToArray())
            // Under the test host the current directory is not the program's folder.
            .UseContentRoot(AppContext.BaseDirectory)
            .Build();
        await _host.StartAsync();

        Client = new HttpClient { BaseAddress = new Uri(BaseUrl) };
    }

    public async Task DisposeAsync()
    {
        Client.Dispose();
        await _host.StopAsync();
        _host.Dispose();
    }
}

public sealed class MockDevicesHost : HardwareHost
{
    public MockDevicesHost()
        : base("--DevicesMock:CardRead=true", "--DevicesMock:Scanner=true", "--DevicesMock:Signature=true")
    {
    }
}

/// <summary>
/// No device attached, the mocks off, and a card reader port where no reader answers.
/// </summary>
public sealed class NoDevicesHost : HardwareHost
{
    public NoDevicesHost()
        : base("--AppSettings:CardReaderPort=/dev/ttyNoCardReader")
    {
    }
}
