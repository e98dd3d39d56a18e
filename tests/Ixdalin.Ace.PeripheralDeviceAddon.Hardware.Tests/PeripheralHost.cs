using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Tests;

/// <summary>
/// The add-on started as Program starts it, with the shipped appsettings.json, on a free local port.
/// </summary>
public abstract class PeripheralHost : IAsyncLifetime
{
    private readonly bool _devicesMock;
    private IHost _host;

    protected PeripheralHost(bool devicesMock) => _devicesMock = devicesMock;

    public string BaseUrl { get; private set; }

    public HttpClient Client { get; private set; }

    public async Task InitializeAsync()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var mock = _devicesMock ? "true" : "false";
        _host = Program.CreateHostBuilder(new[]
            {
                "--HttpServer:Endpoints:Http:Host=127.0.0.1",
                $"--HttpServer:Endpoints:Http:Port={port}",
                $"--DevicesMock:CardRead={mock}",
                $"--DevicesMock:Scanner={mock}",
                $"--DevicesMock:Signature={mock}",
            })
            // The program takes its content root from its own executable; under the test host that is dotnet.
            .UseContentRoot(AppContext.BaseDirectory)
            .Build();
        await _host.StartAsync();

        BaseUrl = $"http://127.0.0.1:{port}";
        Client = new HttpClient { BaseAddress = new Uri(BaseUrl) };
    }

    public async Task DisposeAsync()
    {
        Client.Dispose();
        await _host.StopAsync();
        _host.Dispose();
    }
}

public sealed class MockDevicesHost : PeripheralHost
{
    public MockDevicesHost() : base(devicesMock: true)
    {
    }
}

public sealed class NoDevicesHost : PeripheralHost
{
    public NoDevicesHost() : base(devicesMock: false)
    {
    }
}
