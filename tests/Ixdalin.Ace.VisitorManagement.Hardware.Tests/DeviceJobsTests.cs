using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Xunit;

namespace Ixdalin.Ace.VisitorManagement.Hardware.Tests;

/// <summary>
/// The hardware service's jobs with the DevicesMock settings on.
/// </summary>
public class MockDevicesJobsTests : IClassFixture<MockDevicesHost>
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    private readonly MockDevicesHost _host;

    public MockDevicesJobsTests(MockDevicesHost host) => _host = host;

    [Fact]
    public async Task GetSystemVersion_WithoutBuildNumberFile_ReturnsEntryAssemblyVersion()
    {
        var result = await _host.Client.GetFromJsonAsync<ResultModel<string>>("api/Setting/GetSystemVersion", Json);

        Assert.Equal(ResultCode.Success, result.ResultCode);
        Assert.Equal(Assembly.GetEntryAssembly().GetName().Version.ToString(), result.Model);
    }

    [Fact]
    public async Task CardHub_WithMockReader_SendsCard()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/cardhub", "cardReaderResult", _ => false,
            "cardReaderResult", "errorResult");

        await hub.RunAsync();

        Assert.False(hub.Results.ContainsKey("errorResult"));
        var card = hub.Results["cardReaderResult"].Deserialize<Card.Model.Card>(Json);
        Assert.Matches("^0{11}[1-9]$", card.CardNumber);
        Assert.Equal("00000001" + "0000000" + card.CardNumber[^1], card.CodeData);
        Assert.Null(card.CodeData2);
    }

    [Fact]
    public async Task ScannerHub_WithMockScanner_SendsStatesAndAnalyzeResult()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/scannerhub", "analyzeResult", state => state == 7,
            "analyzeResult", "errorResult");

        await hub.RunAsync();

        Assert.False(hub.Results.ContainsKey("errorResult"));
        var fields = hub.Results["analyzeResult"].EnumerateArray()
            .ToDictionary(x => x.GetProperty("fieldId").GetInt32(), x => x.GetProperty("value").GetString());
        Assert.Equal("ERIKSSON", fields[103]);
        Assert.Equal("1974-08-12T00:00:00", fields[113]);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, Convert.FromBase64String(fields[400])[..2]);
        // Connected, Scanning, ScanFinished, Analyzing, Disconnected: one scan ends the session.
        Assert.Equal(new[] { 1, 3, 4, 5, 7 }, hub.States);
    }

    [Fact]
    public async Task SignatureHub_WithMockPad_SendsStatesAndSignResult()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/signaturehub", "signResult", state => state == 3,
            "signResult", "errorResult");

        await hub.RunAsync();

        Assert.False(hub.Results.ContainsKey("errorResult"));
        var png = Convert.FromBase64String(hub.Results["signResult"].GetString());
        Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
        // Connected, Signing, SignFinished.
        Assert.Equal(new[] { 1, 2, 3 }, hub.States);
    }
}

/// <summary>
/// The hardware service's jobs with no device attached and the DevicesMock settings off.
/// </summary>
public class NoDevicesJobsTests : IClassFixture<NoDevicesHost>
{
    private readonly NoDevicesHost _host;

    public NoDevicesJobsTests(NoDevicesHost host) => _host = host;

    [Fact]
    public async Task CardHub_WithoutReader_SendsError()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/cardhub", "errorResult", _ => false,
            "cardReaderResult", "errorResult");

        await hub.RunAsync();

        Assert.False(hub.Results.ContainsKey("cardReaderResult"));
        Assert.Contains("/dev/ttyNoCardReader", hub.Results["errorResult"].GetString());
    }

    [Fact]
    public async Task ScannerHub_WithoutScanner_SendsDisconnectedAndError()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/scannerhub", "errorResult", _ => false,
            "analyzeResult", "errorResult");

        await hub.RunAsync();

        Assert.Equal(new[] { 7 }, hub.States);
        Assert.Equal("The scanner not found.", hub.Results["errorResult"].GetString());
    }

    [Fact]
    public async Task SignatureHub_WithoutPad_SendsNotExistAndError()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/signaturehub", "errorResult", _ => false,
            "signResult", "errorResult");

        await hub.RunAsync();

        Assert.Equal(new[] { 7 }, hub.States);
        Assert.Equal("The signature pad not found.", hub.Results["errorResult"].GetString());
    }
}
