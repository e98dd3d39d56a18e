// Signature-pad service of the add-on. The pad vendor's SDK is not part of this code base and no pad driver is
// served, so this is a plain device stand-in: no pad is ever attached, Availability fails, and the signature factory
// falls back to SignatureServiceMock when the DevicesMock:Signature setting is on.
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Interfaces;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Signature.Services;

public class SignatureService : ISignatureService<SignatureService>
{
    private const string NoPadMessage = "No signature pad is attached.";

    private readonly ILogger<SignatureService> _logger;

    public SignatureService(ILogger<SignatureService> logger)
    {
        _logger = logger;
    }

    public ResultModel Availability()
    {
        _logger.LogTrace(NoPadMessage);
        return ResultModel.FailureResult(NoPadMessage);
    }

    public ResultModel Connect(string connectionId, Action<SignaturePadState> stateChangedCallback,
        Action<string> resultCallback, Action<string> errorCallback)
    {
        stateChangedCallback?.Invoke(SignaturePadState.NotFound);
        return ResultModel.FailureResult(NoPadMessage);
    }

    public ResultModel Start(string connectionId) => ResultModel.FailureResult(NoPadMessage);

    public ResultModel Disconnect(string connectionId) => ResultModel.FailureResult(NoPadMessage);
}
