/*
 * Reads cards through a native wrapper library. ReadCard calls Init for a reader handle and, on
 * success, starts a background loop that polls ReadCodeData and hands each card to the callback.
 * Disconnect cancels that loop, waits for it to end and then releases the handle with Destroy. The
 * handle, token source and poll task are fields shared by the two methods, and each ReadCard call
 * overwrites them.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Services;

public class CardServiceOmniKey :
    ICardService<CardServiceOmniKey>
{
    private readonly ILogger<CardService> Logger;

    private nint _reader;
    private CancellationTokenSource? _cancelTokenSource;
    private Task? _pollTask;

    public CardServiceOmniKey(ILogger<CardService> logger)
    {
        Logger = logger;
        Logger.LogInformation("[OmniKey] Method called: CardServiceOmniKey");
    }

    /// <summary>
    /// These values are written by ReadCodeData through its out parameters, and their names, via
    /// ToString, become the Card's CardType and CardVariation text.
    /// </summary>
    public enum CardTypeE : int
    {
        CardType_Unknown = 0,
        CardType_MifareClassic = 1,
        CardType_MifareDesfire = 2,
        CardType_LegicPrime = 3,
        CardType_LegicAdvant = 4,
        CardType_IClass = 5,
        CardType_HIDProx = 6,
        CardType_EM = 7,
        CardType_Hitag = 8
    }

    public enum CardVariationsE : int
    {
        CardVariations_Unknown = 0,
        CardVariations_CSN = 1,
        CardVariations_IXDALIN = 2,
    }

    /// <summary>
    /// Native entry points. ReadCodeData takes the timeout by ref and fills in the result, card
    /// number, facility, card type, variation and data size.
    /// </summary>
    [DllImport("OmniKeyWrapperDll.dll", EntryPoint = "Init", ExactSpelling = false)]
    public static extern nint Init(out bool result);
    [DllImport("OmniKeyWrapperDll.dll", EntryPoint = "ReadCard", ExactSpelling = false)]
    public static extern void ReadCard(nint cOmniKeyInterface, out bool result, out UInt64 llCardNo, out UInt64 llFacility);
    [DllImport("OmniKeyWrapperDll.dll", EntryPoint = "ReadCodeData", ExactSpelling = false)]
    public static extern void ReadCodeData(nint cOmniKeyInterface, out bool result, out UInt64 llCardNo, out UInt64 llFacility, out CardTypeE eCardType, out CardVariationsE eCardDataType, out int iCardDataSize, ref int iTimeout);
    [DllImport("OmniKeyWrapperDll.dll", EntryPoint = "Destroy", ExactSpelling = false)]
    public static extern void Destroy(nint cOmniKeyInterface);

    public ResultModel ReadCard(Action<Model.Card> sendCard)
    {
        Logger.LogInformation("[OmniKey] Method called: ReadCard");

        try
        {
            _reader = Init(out var result);

            if (result)
            {
                _cancelTokenSource = new CancellationTokenSource();

                // The loop runs until cancellation; a failed read or timeout polls again after the pause.
                _pollTask = Task.Run(async () =>
                {
                    // The token passed to Task.Run only stops a task that hasn't started yet; this
                    // check is what ends a running loop. Neither ReadCodeData nor Task.Delay
                    // receives the token, so cancellation is noticed only between iterations.
                    while (!_cancelTokenSource.Token.IsCancellationRequested)
                    {
                        // Reset on every pass because the native call receives it by ref.
                        var timeout = 1000; // [ms]
                        ReadCodeData(_reader, out result, out UInt64 llCardNo, out UInt64 llFacility, out var eCardType, out var eCardDataType, out var iCardDataSize, ref timeout);

                        if (!result)
                        {
                            await Task.Delay(1500);
                            continue;
                        }

                        // Facility and card number each render as at least 8 hex digits: facility
                        // 1 and card 1234 give 00000001000004D2 with card number 000000001234.
                        // Values above 0xFFFFFFFF add digits rather than being cut.
                        string codeData = llFacility.ToString("X8") + llCardNo.ToString("X8");
                        string cardNumber = llCardNo.ToString().PadLeft(12, '0');

                        Logger.LogInformation("[OmniKey] Card read, card number: {cardNumber} code data: {codeData}", cardNumber, codeData);
                        Logger.LogDebug("[OmniKey] Card read, card variation: {cardVariation} card data type: {cardType}, code length: {datasize}", eCardDataType, eCardType, iCardDataSize);

                        var card = new Model.Card(cardNumber, codeData, string.Empty, eCardType.ToString(), eCardDataType.ToString(), iCardDataSize);

                        // The callback runs on the poll task's thread-pool thread, not on the
                        // thread that called ReadCard.
                        sendCard(card);

                        await Task.Delay(1500);
                    }

                    return ResultModel.SuccessResult();
                }, _cancelTokenSource.Token);

                return ResultModel.SuccessResult();
            }

            return ResultModel.FailureResult();
        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
        }

        return ResultModel.FailureResult();
    }

    public ResultModel Disconnect()
    {
        Logger.LogInformation("[OmniKey] Method called: Disconnect");

        _cancelTokenSource?.Cancel();
        try
        {
            // Waiting keeps the loop from calling ReadCodeData with a handle that Destroy has
            // already released. Any AggregateException from a cancelled or faulted task is
            // discarded.
            _pollTask?.Wait();
        }
        catch (AggregateException)
        {
        }
        _pollTask = null;
        // Destroy is called for any stored handle, even when Init failed, once polling has ended.
        if (_reader != 0)
        {
            Destroy(_reader);
            _reader = 0;
        }

        return ResultModel.SuccessResult();
    }
}
