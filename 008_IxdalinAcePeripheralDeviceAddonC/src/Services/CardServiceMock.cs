using System;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Model;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Services;

/// <summary>
/// Simulated reader: one random card per ReadCard call, no hardware involved.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
public class CardServiceMock : ICardService<CardServiceMock>
{
    public ResultModel Disconnect()
    {
        return ResultModel.SuccessResult();
    }

    public ResultModel ReadCard(Action<Model.Card> sendCardNumber)
    {
        // Number is 1 to 9; card number is 12 digits, code data is hex "00000001" followed by the
        // number in 8 hex digits.
        var number = new Random(DateTime.Now.Millisecond).Next(1, 10);
        string cardNumber = $"{number:000000000000}";
        string codeData = $"{1:X8}{number:X8}";

        sendCardNumber?.Invoke(new Model.Card(cardNumber, codeData, "", "CardType_Unknown", "CardVariations_Unknown", default(int)));

        return ResultModel.SuccessResult();
    }
}
