/*
 * Carries a card scan outcome: a success flag, a failure reason and the card's fields, plus a
 * factory for the no-reader failure.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

public class CardScanResult
{
    public bool IsSuccessful { get; init; }
    public CardScanFailureReason FailureReason { get; init; }
    public ScannedCard? Card { get; init; }

    public static CardScanResult NoReaderConnected() => new()
    {
        IsSuccessful = false,
        FailureReason = CardScanFailureReason.NoReaderConnected,
        Card = null
    };
}

public enum CardScanFailureReason
{
    Unknown = 0,
    NoReaderConnected = 1,
    /// <summary>
    /// The enum default is Unknown, not NoFailure, so successful results must set this explicitly.
    /// </summary>
    NoFailure = 2
}

public class ScannedCard
{
    public string? CardNumber { get; init; }
    public string? CodeData { get; init; }
    public string? CodeData2 { get; init; }
    public int CardType { get; init; }
    public int CardVariation { get; init; }
    public int CodeLength { get; init; }
}
