// Signature-pad service of the hardware service. The pad maker's SDK is not part of this code base and no pad driver
// is served, so this is a plain device stand-in: no pad is ever attached, Availability fails, and the signature
// factory falls back to SignatureServiceMock when the DevicesMock:Signature setting is on.
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Interfaces;
using Ixdalin.Ace.VisitorManagement.Signature.Enums;
using Microsoft.Extensions.Logging;
using System;

namespace Ixdalin.Ace.VisitorManagement.Signature.Services
{
    public class SignatureService : ISignatureService<SignatureService>
    {
        private const string NoPadMessage = "No signature pad is attached.";

        private readonly ILogger<SignatureService> Logger;

        public SignatureService(ILogger<SignatureService> logger)
        {
            Logger = logger;
        }

        public ResultModel Availability()
        {
            Logger.LogTrace(NoPadMessage);
            return ResultModel.FailureResult(NoPadMessage);
        }

        public ResultModel Connect(string connectionId, Action<SignaturePadState> onStateChanged, Action<string> onSignResult, Action<string> onErrorResult)
        {
            onStateChanged?.Invoke(SignaturePadState.NotFound);
            return ResultModel.FailureResult(NoPadMessage);
        }

        public ResultModel Start(string connectionId)
        {
            return ResultModel.FailureResult(NoPadMessage);
        }

        public ResultModel Disconnect(string connectionId)
        {
            return ResultModel.FailureResult(NoPadMessage);
        }
    }
}
