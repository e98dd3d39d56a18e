/*
 * Reads card data from a serial port. ReadCard opens the port and stores a callback, and each line
 * that arrives is then parsed in DataReceived into a Card and passed to that callback. Lines are
 * recognised by a leading MC or D1 marker. A long line carries a decimal card number and badge
 * fields, while a shorter one yields only the second code value. The port and callback are shared
 * fields, so Disconnect closes whichever port the latest ReadCard opened.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using Ixdalin.Ace.VisitorManagement.Card.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.Extensions.Logging;
using Card = Ixdalin.Ace.VisitorManagement.Card.Model.Card;

namespace Ixdalin.Ace.VisitorManagement.Card.Services
{
    public class CardService : ICardService
    {
        private readonly ILogger<CardService> Logger;
        private Action<Model.Card> SendCardNumber;
        private SerialPort SerialPort;

        public CardService(ILogger<CardService> logger)
        {
            Logger = logger;
            Logger.LogInformation("Method called: CardService");
        }

        public ResultModel ReadCard(string port, Action<Model.Card> sendCardNumber)
        {
            Logger.LogInformation("Method called: ReadCard");

            SendCardNumber = sendCardNumber;

            SerialPort = new SerialPort(port, 9600, Parity.None, 8, StopBits.One) {Handshake = Handshake.None};
            SerialPort.DataReceived += DataReceived;

            if (!SerialPort.IsOpen)
            {
                SerialPort.Open();
            }

            SerialPort.Write("ATI0\r\n");

            return ResultModel.SuccessResult();
        }
        
        private string GetCodeData2(string data)
        {
            var codeData2 = string.Empty;

            if (data.Length >= 24)
            {
                if (data.StartsWith("MC"))
                {
                    // MC lines take 8 characters from index 13, left-padded to 16. For example
                    // "1234ABCD" becomes "000000001234ABCD". D1 lines take 14 characters from
                    // index 7. Both end at index 20, which the length-24 guard covers.
                    codeData2 = data.Substring(13, 8).PadLeft(16, '0');
                }
                else
                {
                    if (data.StartsWith("D1"))
                    {
                        codeData2 = data.Substring(7, 14).PadLeft(16, '0');
                    }
                }
            }

            return codeData2;
        }

        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string[] allowedPrefixes = {"MC", "D1"};

            Logger.LogInformation("Method called: DataReceived");

            // ReadLine blocks until a newline arrives, and this handler runs on the port's event
            // thread, not the caller's.
            var data = SerialPort.ReadLine();
            var card = new Model.Card();
            
            // Leading noise is cut off at the first MC, or, failing that, the first D1. MC is
            // searched first even when a D1 appears earlier in the line.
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
            
            // Index 42 is the last character the badge fields read, so 43 characters are required.
            if (allowedPrefixes.Any(allowedPrefix => data.StartsWith(allowedPrefix)) && data.Length >= 43)
            {
                Logger.LogInformation($"Card data: {data}");

                card.CardNumber = data.Substring(23, 10);
                var badge0 = data.Substring(33, 2);
                var badge1 = data.Substring(35, 2);
                var badge2 = data.Substring(37, 6);
                // The ten badge digits and the card number are each parsed as decimal and written
                // as hex, keeping the last 8 digits. Badge "0000000255" and number "0000001234"
                // give "000000FF" + "000004D2" = "000000FF000004D2". If either parse fails,
                // CodeData stays unset and falls back to CodeData2.
                if (ulong.TryParse(badge0 + badge1 + badge2, out var badgdeVal) && ulong.TryParse(card.CardNumber, out var cardNumberVal))
                {
                    var badgeHex = badgdeVal.ToString("X8");
                    var cardNumberValHex = cardNumberVal.ToString("X8");
                    card.CodeData = badgeHex.Substring(badgeHex.Length - 8) + cardNumberValHex.Substring(cardNumberValHex.Length - 8);
                }
                card.CodeData2 = GetCodeData2(data);

                Logger.LogInformation($"Card read, card number: {card.CardNumber} code data: {card.CodeData} code data 2: {card.CodeData2}");
            }
            else
            {
                if (allowedPrefixes.Any(allowedPrefix => data.StartsWith(allowedPrefix)) && data.Length >= 24)
                {
                    Logger.LogInformation($"Card data: {data}");

                    card.CodeData2 = GetCodeData2(data);

                    if (card.CodeData2.Length == 16)
                    {
                        // The last 8 hex digits become a 10-digit decimal card number, so
                        // "000004D2" gives "0000001234".
                        var cardNumberStr = card.CodeData2.Substring(8, 8);
                        if (ulong.TryParse(cardNumberStr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var cardNumberHexVal))
                        {
                            card.CardNumber = cardNumberHexVal.ToString().PadLeft(10, '0');
                        }

                        Logger.LogInformation($"Card read, card number: {card.CardNumber} code data: {card.CodeData} code data 2: {card.CodeData2}");
                    }
                }
            }

            // This runs for every line read, so an unrecognised line still delivers a Card whose
            // fields are unset.
            SendCardNumber?.Invoke(card);
        }

        public ResultModel Disconnect()
        {
            Logger.LogInformation("Method called: DataReceived");

            try
            {
                // The null checks let Disconnect run before any ReadCard. Failures in Close or
                // Dispose are logged and returned as a failure result.
                if (SerialPort != null && SerialPort.IsOpen)
                {
                    SerialPort.Close();
                }
                
                SerialPort?.Dispose();

                return ResultModel.SuccessResult();
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, exception.Message);

                return ResultModel.FailureResult();
            }
        }
    }
}
