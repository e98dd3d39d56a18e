using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Xunit;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Tests;

/// <summary>
/// The add-on's jobs with the DevicesMock settings on.
/// </summary>
public class MockDevicesJobsTests : IClassFixture<MockDevicesHost>
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    private readonly MockDevicesHost _host;

    public MockDevicesJobsTests(MockDevicesHost host) => _host = host;

    [Fact]
    public async Task Version_ReturnsFileVersionAndApiVersion()
    {
        var version = await _host.Client.GetFromJsonAsync<VersionDocument>("api/version", Json);

        Assert.Equal("5.2.23.3050", version.Version);
        Assert.Equal("1", version.ApiVersion);
    }

    [Fact]
    public async Task GetSystemVersion_WithoutBuildNumberFile_ReturnsEntryAssemblyVersion()
    {
        var result = await _host.Client.GetFromJsonAsync<ResultModel<string>>("api/setting/GetSystemVersion", Json);

        Assert.Equal(ResultCode.Success, result.ResultCode);
        Assert.Equal(Assembly.GetEntryAssembly().GetName().Version.ToString(), result.Model);
    }

    [Fact]
    public async Task CardScan_WithMockReader_ReturnsPaddedCard()
    {
        var result = await _host.Client.GetFromJsonAsync<CardScanResult>("api/card/scan", Json);

        Assert.True(result.IsSuccessful);
        Assert.Matches("^0{11}[1-9]$", result.Card.CardNumber);
        Assert.Equal("00000001" + "0000000" + result.Card.CardNumber[^1], result.Card.CodeData);
        Assert.Null(result.Card.CodeData2);
    }

    [Fact]
    public async Task DocumentScan_WithMockScanner_ReturnsMrzVizFieldsAndFace()
    {
        var result = await _host.Client.GetFromJsonAsync<DocumentScanResult>("api/document/scan", Json);

        Assert.True(result.IsSuccessful);
        var fields = result.ScanData.ToDictionary(x => x.FieldId, x => x.Value);
        Assert.StartsWith("P<UTOERIKSSON", fields[ScanDataFieldId.Composite1]);
        Assert.StartsWith(fields[ScanDataFieldId.DocumentNumber], fields[ScanDataFieldId.Composite2]);
        Assert.Equal("ERIKSSON", fields[ScanDataFieldId.Surname]);
        Assert.Equal("1974-08-12T00:00:00.0000000", fields[ScanDataFieldId.BirthDate]);
        var face = Convert.FromBase64String(fields[ScanDataFieldId.Face]);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, face[..2]);
    }

    [Fact]
    public async Task ScannerHub_WithMockScanner_SendsStatesAndAnalyzeResult()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/scannerhub", "analyzeResult", state => state == 7,
            "analyzeResult", "errorResult");

        await hub.RunAsync();

        Assert.False(hub.Results.ContainsKey("errorResult"));
        var fields = hub.Results["analyzeResult"].Deserialize<List<ScanDataField>>(Json);
        Assert.Contains(fields, x => x.FieldId == ScanDataFieldId.Surname && x.Value == "ERIKSSON");
        // In the older numbers: Connected (connecting), Waiting (ready), Scanning, Analyzing, Waiting, None (the reader's
        // Disconnected), then the hub's Disconnected (7) after the data.
        Assert.Equal(new[] { 1, 2, 3, 5, 2, 0, 7 }, hub.States);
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
/// The add-on's jobs with no device attached and the DevicesMock settings off.
/// </summary>
public class NoDevicesJobsTests : IClassFixture<NoDevicesHost>
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    private readonly NoDevicesHost _host;

    public NoDevicesJobsTests(NoDevicesHost host) => _host = host;

    [Fact]
    public async Task CardScan_WithoutReader_ReturnsNoReaderConnected()
    {
        var result = await _host.Client.GetFromJsonAsync<CardScanResult>("api/card/scan", Json);

        Assert.False(result.IsSuccessful);
        Assert.Equal(CardScanFailureReason.NoReaderConnected, result.FailureReason);
        Assert.Null(result.Card);
    }

    [Fact]
    public async Task DocumentScan_WithoutScanner_ReturnsNoScannerConnected()
    {
        var result = await _host.Client.GetFromJsonAsync<DocumentScanResult>("api/document/scan", Json);

        Assert.False(result.IsSuccessful);
        Assert.Equal(DocumentScanFailureReason.NoScannerConnected, result.FailureReason);
        Assert.Null(result.ScanData);
    }

    [Fact]
    public async Task ScannerHub_WithoutScanner_SendsNotFoundAndError()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/scannerhub", "errorResult", _ => false,
            "analyzeResult", "errorResult");

        await hub.RunAsync();

        Assert.Equal(new[] { 8 }, hub.States);
        Assert.Equal("No document scanner is connected", hub.Results["errorResult"].GetString());
    }

    [Fact]
    public async Task SignatureHub_WithoutPad_SendsDisconnectedAndError()
    {
        await using var hub = new HubRecorder($"{_host.BaseUrl}/signaturehub", "errorResult", _ => false,
            "signResult", "errorResult");

        await hub.RunAsync();

        Assert.Equal(new[] { 5 }, hub.States);
        Assert.Equal("The signature pad not found.", hub.Results["errorResult"].GetString());
    }
}
