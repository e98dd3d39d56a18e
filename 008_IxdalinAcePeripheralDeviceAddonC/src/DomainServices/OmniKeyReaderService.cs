/*
 * Card reader service for an OmniKey reader, which needs no settings and so always reports itself
 * configured. Initialization is lazy and remembered in _isInitialized: CheckAvailability tries it
 * and logs failures, while ReadCardAsync lets the ReaderInitializationException escape. Reading
 * polls with a 2-second timeout, waiting 1 second after each unsuccessful attempt, until a card
 * arrives or the token is cancelled. The facility and card number then become the Card's number
 * and code strings.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models.Exceptions;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

internal sealed class OmniKeyReaderService : ICardReaderService
{
    private const int ReadTimeoutMilliseconds = 2000;
    private const int ReadWaitMilliseconds = 1000;

    private readonly ILogger<OmniKeyReaderService> _logger;

    private readonly IOmniKeyReader _omniKeyReader;

    /// <summary>
    /// Set only after InitializeReader returns without throwing, so a failed attempt is tried again
    /// on the next call.
    /// </summary>
    private bool _isInitialized;

    public OmniKeyReaderService(IOmniKeyReader omniKeyReader, ILogger<OmniKeyReaderService> logger)
    {
        _omniKeyReader = omniKeyReader;
        _logger = logger;
    }

    public bool IsConfigured => true;

    public bool CheckAvailability()
    {
        try
        {
            EnsureInitialized();
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Error while initializing OmniKey reader");
        }

        return _isInitialized;
    }

    public async Task<Models.Card?> ReadCardAsync(CancellationToken cancellationToken)
    {
        _logger.LogTrace("Entering read card with OmniKey reader...");
        EnsureInitialized();

        // Task.Delay throws TaskCanceledException if the token fires during the wait, so null
        // comes back only when cancellation is seen at this check.
        while (!cancellationToken.IsCancellationRequested)
        {
            _logger.LogTrace("Reading card with OmniKey reader...");
            var result =
                await _omniKeyReader.ReadCodeDataAsync(TimeSpan.FromMilliseconds(ReadTimeoutMilliseconds),
                    cancellationToken);

            if (!result.IsSuccessful)
            {
                _logger.LogTrace("Reading card failed with OmniKey reader. Retrying...");
                await Task.Delay(ReadWaitMilliseconds, cancellationToken);
                continue;
            }

            // The decimal card number is padded to 12 digits, e.g. 4660 becomes "000000004660".
            string cardNumber = result.CardNumber.ToString().PadLeft(12, '0');
            // Facility, then card number, each at least 8 uppercase hex digits: facility 1 and
            // card 4660 give "0000000100001234"; values above 32 bits make the string longer than
            // 16.
            string codeData = $"{result.Facility:X8}{result.CardNumber:X8}";

            _logger.LogDebug(
                "Received card from OmniKey reader. CardNumber: {CardNumber}, CodeData: {CodeData}, CardType: {CardType}, CardVariation: {CardVariation}, DataSize: {DataSize}",
                cardNumber, codeData, result.CardType, result.CardVariation, result.CardDataSize);

            return new Models.Card(cardNumber, codeData, string.Empty, result.CardType, result.CardVariation,
                result.CardDataSize);
        }

        return null;
    }

    private void EnsureInitialized()
    {
        if (_isInitialized)
        {
            return;
        }

        InitializeReader();
        _isInitialized = true;
    }

    private void InitializeReader()
    {
        _logger.LogDebug("Trying to initialize OmniKey reader...");

        if (_omniKeyReader.IsInitialized)
        {
            _logger.LogTrace("OmniKey reader already initialized");
            return;
        }

        if (!_omniKeyReader.Initialize())
        {
            _logger.LogTrace("Could not initialize OmniKey reader, maybe it is not connected");
            throw new ReaderInitializationException("Could not initialize OmniKey reader, maybe it is not connected");
        }

        _logger.LogDebug("OmniKey reader initialized");
    }

    public void Dispose()
    {
        _logger.LogDebug("Disposing {Class}", nameof(OmniKeyReaderService));
        _omniKeyReader?.Dispose();
    }
}
