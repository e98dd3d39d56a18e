/*
 * ReadCard builds its card and invokes the callback before it returns. ReadCardAsync relies on
 * this: the card captured by its lambda is already set when Task.FromResult wraps it, with the
 * type and variation strings parsed into enums by name.
 */
using System;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Model;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Services;

/// <summary>
/// Simulated reader: one random card per ReadCard call, no hardware involved. As a card reader service of
/// the card scan it takes part only when the DevicesMock:CardRead setting is true.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
public class CardServiceMock : ICardService<CardServiceMock>, ICardReaderService
{
    private readonly IOptions<DevicesMockConfig>? _devicesMockConfig;

    public CardServiceMock(IOptions<DevicesMockConfig>? devicesMockConfig = null)
    {
        _devicesMockConfig = devicesMockConfig;
    }

    /// <summary>
    /// Repeats the factory's test: true only when options are present and CardRead is true.
    /// </summary>
    public bool IsConfigured => _devicesMockConfig?.Value.CardRead == true;

    /// <summary>
    /// Always true, since no hardware has to be present.
    /// </summary>
    public bool CheckAvailability() => true;

    public Task<Models.Card?> ReadCardAsync(CancellationToken cancellationToken)
    {
        Models.Card? card = null;
        ReadCard(mockCard => card = new Models.Card(mockCard.CardNumber, mockCard.CodeData, mockCard.CodeData2,
            Enum.Parse<CardType>(mockCard.CardType), Enum.Parse<CardVariation>(mockCard.CardVariation),
            mockCard.CodeLength));

        return Task.FromResult(card);
    }

    public ResultModel Disconnect()
    {
        return ResultModel.SuccessResult();
    }

    public ResultModel ReadCard(Action<Model.Card> sendCardNumber)
    {
        // Seeding with the current millisecond gives a number from 1 to 9. For 7, the card number
        // is 000000000007 and CodeData is 0000000100000007.
        var number = new Random(DateTime.Now.Millisecond).Next(1, 10);
        string cardNumber = $"{number:000000000000}";
        string codeData = $"{1:X8}{number:X8}";

        sendCardNumber?.Invoke(new Model.Card(cardNumber, codeData, "", "CardType_Unknown", "CardVariations_Unknown", default(int)));

        return ResultModel.SuccessResult();
    }
}
