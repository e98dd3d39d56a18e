using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Interfaces;
using Ixdalin.Ace.VisitorManagement.Signature.Enums;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.Signature.Services
{
    /// <summary>
    /// Simulated signature pad (DevicesMock:Signature): one client holds it at a time; Start signs after a short
    /// pause and sends a small signature bitmap as base64 PNG.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SignatureServiceMock : ISignatureService<SignatureServiceMock>
    {
        private const string SignatureBitmap =
            "iVBORw0KGgoAAAANSUhEUgAAADAAAAAQCAAAAAB1xaNtAAAAWElEQVR42r2SSQ4AIAgD5/+fRqMeWE04aE8GOwaKSFN8BpjqADSBbXaEf4Jw1gaOcoCktLyGwDVkasQ74YaSTEI9jAsEm4nNglgSDYT4qTdClvVt5e8/3wC/r61vdLRMIgAAAABJRU5ErkJggg==";

        private static readonly TimeSpan SigningTime = TimeSpan.FromMilliseconds(300);

        private readonly ILogger<SignatureServiceMock> Logger;
        private readonly object Mutex = new object();
        private string ConnectionId;
        private Action<SignaturePadState> OnStateChanged;
        private Action<string> OnSignResult;

        public SignatureServiceMock(ILogger<SignatureServiceMock> logger)
        {
            Logger = logger;
        }

        public ResultModel Availability()
        {
            return ResultModel.SuccessResult();
        }

        /// <summary>
        /// A new client takes the pad over from the one that held it.
        /// </summary>
        public ResultModel Connect(string connectionId, Action<SignaturePadState> onStateChanged, Action<string> onSignResult, Action<string> onErrorResult)
        {
            Logger.LogInformation("[SignatureMock] Connect {ConnectionId}", connectionId);

            lock (Mutex)
            {
                ConnectionId = connectionId;
                OnStateChanged = onStateChanged;
                OnSignResult = onSignResult;
            }

            onStateChanged?.Invoke(SignaturePadState.Connected);
            return ResultModel.SuccessResult();
        }

        public ResultModel Start(string connectionId)
        {
            Logger.LogInformation("[SignatureMock] Start {ConnectionId}", connectionId);

            Action<SignaturePadState> onStateChanged;
            Action<string> onSignResult;
            lock (Mutex)
            {
                if (ConnectionId == null || ConnectionId != connectionId)
                {
                    return ResultModel.FailureResult($"The signature pad is not connected to {connectionId}.");
                }

                onStateChanged = OnStateChanged;
                onSignResult = OnSignResult;
            }

            onStateChanged?.Invoke(SignaturePadState.Signing);
            Task.Run(async () =>
            {
                await Task.Delay(SigningTime);
                lock (Mutex)
                {
                    // The client left while signing.
                    if (ConnectionId != connectionId)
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
            Logger.LogInformation("[SignatureMock] Disconnect {ConnectionId}", connectionId);

            lock (Mutex)
            {
                if (ConnectionId == null || ConnectionId != connectionId)
                {
                    return ResultModel.FailureResult($"The signature pad is not connected to {connectionId}.");
                }

                ConnectionId = null;
                OnStateChanged = null;
                OnSignResult = null;
            }

            return ResultModel.SuccessResult();
        }
    }
}
