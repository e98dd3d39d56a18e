using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Interfaces;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Signature.Services;

/// <summary>
/// Simulated signature pad (DevicesMock:Signature): one client holds it at a time; Start signs after a short pause
/// and sends a small signature bitmap as base64 PNG.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class SignatureServiceMock : ISignatureService<SignatureServiceMock>
{
    private const string SignatureBitmap =
        "iVBORw0KGgoAAAANSUhEUgAAADAAAAAQCAAAAAB1xaNtAAAAWElEQVR42r2SSQ4AIAgD5/+fRqMeWE04aE8GOwaKSFN8BpjqADSBbXaEf4Jw1gaOcoCktLyGwDVkasQ74YaSTEI9jAsEm4nNglgSDYT4qTdClvVt5e8/3wC/r61vdLRMIgAAAABJRU5ErkJggg==";

    private static readonly TimeSpan SigningTime = TimeSpan.FromMilliseconds(300);

    private readonly ILogger<SignatureServiceMock> _logger;
    private readonly object _mutex = new();
    private string? _connectionId;
    private Action<SignaturePadState>? _onStateChanged;
    private Action<string>? _onSignResult;

    public SignatureServiceMock(ILogger<SignatureServiceMock> logger)
    {
        _logger = logger;
    }

    public ResultModel Availability() => ResultModel.SuccessResult();

    /// <summary>
    /// A new client takes the pad over from the one that held it.
    /// </summary>
    public ResultModel Connect(string connectionId, Action<SignaturePadState> stateChangedCallback,
        Action<string> resultCallback, Action<string> errorCallback)
    {
        _logger.LogInformation("[SignatureMock] Connect {ConnectionId}", connectionId);

        lock (_mutex)
        {
            _connectionId = connectionId;
            _onStateChanged = stateChangedCallback;
            _onSignResult = resultCallback;
        }

        stateChangedCallback?.Invoke(SignaturePadState.Connected);
        return ResultModel.SuccessResult();
    }

    public ResultModel Start(string connectionId)
    {
        _logger.LogInformation("[SignatureMock] Start {ConnectionId}", connectionId);

        Action<SignaturePadState>? onStateChanged;
        Action<string>? onSignResult;
        lock (_mutex)
        {
            if (_connectionId != connectionId)
            {
                return ResultModel.FailureResult($"The signature pad is not connected to {connectionId}.");
            }

            onStateChanged = _onStateChanged;
            onSignResult = _onSignResult;
        }

        onStateChanged?.Invoke(SignaturePadState.Signing);

        _ = Task.Run(async () =>
        {
            await Task.Delay(SigningTime);
            lock (_mutex)
            {
                // The client left while signing.
                if (_connectionId != connectionId)
                {
                    return;
                }
            }

            onSignResult?.Invoke(SignatureBitmap);
            onStateChanged?.Invoke(SignaturePadState.SignFinished);
        });

        return ResultModel.SuccessResult();
    }

    public ResultModel Disconnect(string connectionId)
    {
        _logger.LogInformation("[SignatureMock] Disconnect {ConnectionId}", connectionId);

        lock (_mutex)
        {
            if (_connectionId != connectionId)
            {
                return ResultModel.FailureResult($"The signature pad is not connected to {connectionId}.");
            }

            _connectionId = null;
            _onStateChanged = null;
            _onSignResult = null;
        }

        return ResultModel.SuccessResult();
    }
}
