/*
 * Reads cards from a serial reader on the configured port. ReadCard stores the callback, opens the
 * port at 9600 baud 8N1 and writes one command line. Lines coming back are parsed in DataReceived,
 * which SerialPort raises on a secondary thread, and each result is passed to the stored callback
 * as a Card. Disconnect closes and disposes the port, and ReadCard calls it itself when opening or
 * writing fails.
 */
using System;
using System.IO.Ports;
using System.Linq;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Model;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Services;

public class CardService : ICardService<CardService>
{
    private readonly ILogger<CardService> Logger;
    private Action<Model.Card>? _sendCardNumber;
    private SerialPort? _serialPort;
    private readonly string? _port;

    public CardService(
        ILogger<CardService> logger,
        IOptions<AppSettingsConfig> appSettingsConfig
    )
    {
        Logger = logger;
        Logger.LogInformation("[Admitto] Method called: CardService");
        _port = appSettingsConfig?.Value.CardReaderPort;
    }

    public ResultModel ReadCard(Action<Model.Card> sendCardNumber)
    {
        Logger.LogInformation("[Admitto] Method called: ReadCard");

        // An empty or missing CardReaderPort setting fails at once, before the callback is stored
        // or any port is created.
        if (string.IsNullOrEmpty(_port))
        {
            Logger.LogInformation("[Admitto] Port is not defined.");
            return ResultModel.FailureResult();
        }

        // The callback is stored before the port opens, so a line arriving right after Open
        // already finds it.
        _sendCardNumber = sendCardNumber;

        try
        {
            _serialPort = new SerialPort(_port, 9600, Parity.None, 8, StopBits.One) { Handshake = Handshake.None };
            _serialPort.DataReceived += DataReceived;

            if (!_serialPort.IsOpen)
            {
                _serialPort.Open();
            }

            try
            {
                _serialPort.WriteTimeout = 1000;
                // A failed write releases the port and returns failure.
                _serialPort.Write("ATI0\r\n");
            }
            catch
            {
                Disconnect();
                return ResultModel.FailureResult();
            }

            return ResultModel.SuccessResult();
        }
        catch (Exception e)
        {
            Disconnect();
            Logger.LogError(e, e.Message);
        }

        return ResultModel.FailureResult();
    }

    private string GetCodeData2(string data)
    {
        string codeData2 = string.Empty;

        // Under 24 characters, or with any prefix other than MC or D1, the result is empty. MC
        // takes 8 characters from index 13 and pads them with eight leading zeros; D1 takes 14
        // from index 7 and pads them with two, so both give 16 characters.
        if (data.Length >= 24) 
        {
            if (data.StartsWith("MC"))
            {
                // MIFARE classic
                codeData2 = data.Substring(13, 8).PadLeft(16, '0');
            }
            else if (data.StartsWith("D1"))
            {
                // MIFARE DESFire
                codeData2 = data.Substring(7, 14).PadLeft(16, '0');
            }
        }

        return codeData2;
    }

    private void DataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        string[] allowedPrefixes = new string[] { "MC", "D1" }; // D1 - MIFARE DESFire, MC - MIFARE Classic

        Logger.LogInformation("Method called: DataReceived");

        string data = _serialPort.ReadLine();
        Model.Card card = new Model.Card();

        // A line that doesn't start with a known prefix is cut to begin at its first MC, or
        // failing that its first D1, so "xyMC0123" becomes "MC0123". MC is tried first whatever
        // the positions of the two prefixes.
        if (!allowedPrefixes.Any(allowedPrefix => data.StartsWith(allowedPrefix)))
        {
            foreach (var allowedPrefix in allowedPrefixes)
            {
                if (data.Contains(allowedPrefix))
                {
                    data = data.Substring(data.IndexOf(allowedPrefix, StringComparison.Ordinal));
                    break;
                }
            }
        }

        // Long form, 43 or more characters: characters 23–32 are a decimal card number and 33–42 a
        // decimal customer value, and each is written as hex cut to its last 8 digits. For
        // example, card 0000001234 gives 000004D2 and customer 0000000010 gives 0000000A, so
        // CodeData is 0000000A000004D2. If either part isn't numeric, CodeData stays unset and
        // reads back as CodeData2.
        if (allowedPrefixes.Any(allowedPrefix => data.StartsWith(allowedPrefix)) && data.Length >= 43)
        {
            Logger.LogInformation("Card data: " + data);

            card.CardNumber = data.Substring(23, 10);
            var codeData1 = data.Substring(33, 2);
            var codeData2 = data.Substring(35, 2);
            var codeData3 = data.Substring(37, 6);

            if (ulong.TryParse(codeData1 + codeData2 + codeData3, out var customer) && ulong.TryParse(card.CardNumber, out var cardNumber))
            {
                var customerCode = customer.ToString("X8");
                var cardIssueCode = cardNumber.ToString("X8");
                card.CodeData = customerCode.Substring(customerCode.Length - 8) + cardIssueCode.Substring(cardIssueCode.Length - 8);
            }

            card.CodeData2 = GetCodeData2(data);

            Logger.LogInformation($"Card read, card number: {card.CardNumber} code data: {card.CodeData} code data 2: {card.CodeData2}");
        }
        else if (allowedPrefixes.Any(allowedPrefix => data.StartsWith(allowedPrefix)) && data.Length >= 24)
        {
            Logger.LogInformation("Card data: " + data);

            card.CodeData2 = GetCodeData2(data);

            if (card.CodeData2.Length == 16)
            {
                var cardId = card.CodeData2.Substring(8, 8);
                if (ulong.TryParse(cardId, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out var cardIdValue))
                {
                    card.CardNumber = cardIdValue.ToString().PadLeft(10, '0');
                }

                Logger.LogInformation($"Card read, card number: {card.CardNumber} code data: {card.CodeData} code data 2: {card.CodeData2}");
            }
        }

        // The callback runs for every line read, so a line matching neither form still delivers a
        // Card whose fields are unset.
        _sendCardNumber?.Invoke(card);
    }

    public ResultModel Disconnect()
    {
        Logger.LogInformation("[Admitto] Method called: Disconnect");

        try
        {
            if (_serialPort != null && _serialPort.IsOpen)
            {
                _serialPort.Close();
            }

            _serialPort?.Dispose();

            return ResultModel.SuccessResult();
        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
        }

        return ResultModel.FailureResult();
    }
}
