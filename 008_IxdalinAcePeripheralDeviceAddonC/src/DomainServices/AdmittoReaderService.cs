/*
 * Card reader service for an Admitto device on the serial port named by
 * AppSettingsConfig.CardReaderPort. It counts as available when that name appears among the ports
 * the provider lists. A read first refuses an unset port, initializes the reader only if it is not
 * yet initialized, awaits one raw record and hands it to AdmittoCardParser. Disposing this service
 * disposes the injected reader.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models.Exceptions;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

internal sealed class AdmittoReaderService : ICardReaderService
{
    private readonly IAdmittoReader _admittoReader;
    private readonly ISerialPortNameProvider _serialPortNameProvider;
    private readonly IOptions<AppSettingsConfig> _appSettingsConfig;
    private readonly ILogger<AdmittoReaderService> _logger;

    public AdmittoReaderService(
        IAdmittoReader admittoReader,
        ISerialPortNameProvider serialPortNameProvider,
        IOptions<AppSettingsConfig> appSettingsConfig,
        ILogger<AdmittoReaderService> logger)
    {
        _admittoReader = admittoReader;
        _serialPortNameProvider = serialPortNameProvider;
        _appSettingsConfig = appSettingsConfig;
        _logger = logger;
    }

    /// <summary>
    /// Null and empty both count as not configured.
    /// </summary>
    public bool IsConfigured => !string.IsNullOrEmpty(ComPort);

    private string? ComPort => _appSettingsConfig.Value.CardReaderPort;

    public bool CheckAvailability()
    {
        var portNames = _serialPortNameProvider.GetPortNames();
        // Case is ignored, so "com3" in settings matches a listed "COM3".
        bool available = portNames.Any(x => string.Equals(x, ComPort, StringComparison.InvariantCultureIgnoreCase));
        _logger.LogTrace("Is Admitto reader available: {Available}. Available ports: {Ports}", available,
            string.Join(", ", portNames));

        return available;
    }

    public async Task<Models.Card?> ReadCardAsync(CancellationToken cancellationToken)
    {
        _logger.LogTrace("Entering read card with Admitto reader...");

        // Must run before InitializeReader, which passes ComPort on with the null-forgiving
        // operator.
        if (!IsConfigured)
        {
            _logger.LogInformation("Admitto COM Port is not defined");
            throw new ReaderInitializationException("Admitto COM Port is not defined");
        }
        InitializeReader();

        _logger.LogDebug("Reading card with Admitto reader...");
        // Waits until the reader yields a record or the token cancels; parse errors reach the
        // caller as NotSupportedException.
        string cardData = await _admittoReader.ReadCodeDataAsync(cancellationToken);
        var result = AdmittoCardParser.ParseCardData(cardData);
        _logger.LogDebug(
            "Received card from Admitto reader. CardNumber: {CardNumber}, CodeData: {CodeData}, CodeData2: {CodeData2}",
            result.CardNumber, result.CodeData, result.CodeData2);

        return result;
    }

    private void InitializeReader()
    {
        _logger.LogDebug("Initializing Admitto reader...");

        // Without this check each read would build a new SerialPort in place of the existing one.
        if (_admittoReader.IsInitialized)
        {
            _logger.LogTrace("Admitto reader already initialized");
            return;
        }

        _admittoReader.Initialize(ComPort!);
        _logger.LogDebug("Admitto reader initialized");
    }

    public void Dispose()
    {
        _logger.LogDebug("Disposing {Class}", nameof(AdmittoReaderService));
        _admittoReader?.Dispose();
    }
}
