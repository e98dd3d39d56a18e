using Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Services;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Infrastructure;

/// <summary>
/// OmniKey contactless reader through the native OmniKeyWrapperDll (Windows only; declared in
/// CardServiceOmniKey). Where the DLL or the reader is missing, Initialize throws or returns false.
/// </summary>
internal sealed class OmniKeyReader : IOmniKeyReader
{
    private nint _reader;

    public bool IsInitialized { get; private set; }

    public bool Initialize()
    {
        _reader = CardServiceOmniKey.Init(out bool result);
        IsInitialized = result;
        return result;
    }

    /// <summary>
    /// The native read blocks up to the timeout, so it runs on the thread pool.
    /// </summary>
    public Task<OmniKeyResult> ReadCodeDataAsync(TimeSpan timeout, CancellationToken cancellationToken)
    {
        return Task.Run(() =>
        {
            var timeoutMilliseconds = (int)timeout.TotalMilliseconds;
            CardServiceOmniKey.ReadCodeData(_reader, out bool result, out ulong cardNumber, out ulong facility,
                out var cardType, out var cardVariation, out int cardDataSize, ref timeoutMilliseconds);

            return new OmniKeyResult
            {
                IsSuccessful = result,
                CardNumber = cardNumber,
                Facility = facility,
                CardType = (CardType)cardType,
                CardVariation = (CardVariation)cardVariation,
                CardDataSize = cardDataSize,
            };
        }, cancellationToken);
    }

    public void Dispose()
    {
        if (IsInitialized)
        {
            CardServiceOmniKey.Destroy(_reader);
            IsInitialized = false;
        }
    }
}
