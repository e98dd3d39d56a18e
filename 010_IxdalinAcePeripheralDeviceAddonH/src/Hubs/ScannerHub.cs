/*
 * Runs one document scan per SignalR connection and streams its progress to that client. The whole
 * scan happens inside OnConnectedAsync: it subscribes to the app service's state changes, forwards
 * each one as an OldScannerState through stateChanged, awaits ReadDocumentAsync, then sends
 * analyzeResult with the data or an errorResult message. The subscription lives only as long as
 * the read, so state changes raised after it returns are no longer forwarded. Exceptions become
 * errorResult messages carrying a localization key derived from the exception's type name.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.AppServices;
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Hubs
{
    public sealed class ScannerHub : Hub
    {
        /// <summary>
        /// Names of the client-side handlers the hub calls; clients must register handlers under
        /// exactly these strings to receive the messages.
        /// </summary>
        private const string AnalyzeResultMethodName = "analyzeResult";
        private const string ErrorResultMethodName = "errorResult";
        private const string StateChangedMethodName = "stateChanged";

        private readonly DocumentScannerAppService _documentScannerAppService;
        private readonly ILogger<ScannerHub> _logger;

        public ScannerHub(DocumentScannerAppService documentScannerAppService, ILogger<ScannerHub> logger)
        {
            _documentScannerAppService = documentScannerAppService;
            _logger = logger;
        }

        public override async Task OnConnectedAsync()
        {
            // Captured once so the subscription callback and every later send target only the
            // connecting client, not all connected clients.
            var currentClient = Clients.Client(Context.ConnectionId);

            try
            {
                // Disposing the subscription at the end of the using block stops the forwarding;
                // the send inside the callback is not awaited, so the callback returns without
                // waiting for the message to be delivered.
                using (_documentScannerAppService.StateChanges.Subscribe(state =>
                {
                    var oldState = ConvertScannerState(state);

                    _logger.LogTrace("Sending state change {State} to client...", oldState);

                    currentClient.SendAsync(StateChangedMethodName, oldState);
                }))
                {
                    _logger.LogInformation("Invoking scan document...");

                    // Scan the document
                    var result = await _documentScannerAppService.ReadDocumentAsync(Context.ConnectionAborted);

                    if (result.IsSuccessful)
                    {
                        _logger.LogTrace("Sending scanned data to client...");

                        await currentClient.SendAsync(AnalyzeResultMethodName, result.ScanData!);
                        // Disconnected is sent explicitly after the data because
                        // ConvertScannerState maps the service's own Disconnected to None; this
                        // way the client sees the data before the final state.
                        await currentClient.SendAsync(StateChangedMethodName, OldScannerState.Disconnected);
                    }
                    else
                    {
                        // Only a NotFound failure reports a state: the client gets NotFound first
                        // and then a plain English message, while every other failure reason sends
                        // just a generic message and no state.
                        if (result.FailureReason == DocumentScanFailureReason.NotFound)
                        {
                            _logger.LogTrace("Sending not found error to client...");

                            await currentClient.SendAsync(StateChangedMethodName, OldScannerState.NotFound);
                            await currentClient.SendAsync(ErrorResultMethodName, "No document scanner is connected");
                        }
                        else
                        {
                            _logger.LogTrace("Sending general error to client...");

                            await currentClient.SendAsync(ErrorResultMethodName, "Error while scanning document");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Send error to client
                await currentClient.SendAsync(ErrorResultMethodName, GetErrorLocalizationKeyFromException(ex));

                _logger.LogError(ex, "Error while scanning document");
            }
        }

        /// <summary>
        /// Payload of stateChanged messages, covering both the converted service states and the
        /// NotFound and Disconnected values the hub sends itself.
        /// </summary>
        private enum OldScannerState
        {
            None,
            Connected,
            Waiting,
            Scanning,
            ScanFinished,
            Analyzing,
            Error,
            Disconnected,
            NotFound
        }

        /// <summary>
        /// Connecting becomes the old Connected and Connected (reader ready) the old Waiting.
        /// Unlisted states (Disconnected) become None: the hub sends Disconnected itself, after the data.
        /// </summary>
        private static OldScannerState ConvertScannerState(Scanner.Models.ScannerState state)
        {
            // Example: Scanning and Analyzing pass through under the same name, while any state
            // not matched here falls to None.
            return state switch
            {
                Scanner.Models.ScannerState.Connected => OldScannerState.Waiting,
                Scanner.Models.ScannerState.Connecting => OldScannerState.Connected,
                Scanner.Models.ScannerState.Scanning => OldScannerState.Scanning,
                Scanner.Models.ScannerState.Analyzing => OldScannerState.Analyzing,
                _ => OldScannerState.None,
            };
        }

        /// <summary>
        /// Matches on the exception's simple type name and ignores its namespace, so any exception
        /// class with a listed name matches; each key is ScannerError_ followed by that name.
        /// Example: an exception of type ResourceBusy gives ScannerError_ResourceBusy, while an
        /// InvalidOperationException gives ScannerError_Error.
        /// </summary>
        private static string GetErrorLocalizationKeyFromException(Exception ex)
        {
            return ex.GetType().Name switch
            {
                "AssertionOccurred" => "ScannerError_AssertionOccurred",
                "AuthenticityFailed" => "ScannerError_AuthenticityFailed",
                "CertificateExpired" => "ScannerError_CertificateExpired",
                "CertificateRevoked" => "ScannerError_CertificateRevoked",
                "CommunicationError" => "ScannerError_CommunicationError",
                "DataOutOfRange" => "ScannerError_DataOutOfRange",
                "DeviceIsDisconnected" => "ScannerError_DeviceIsDisconnected",
                "EntryNotFound" => "ScannerError_EntryNotFound",
                "FileCreation" => "ScannerError_FileCreation",
                "FileException" => "ScannerError_FileException",
                "FileExists" => "ScannerError_FileExists",
                "FileOpen" => "ScannerError_FileOpen",
                "FileRead" => "ScannerError_FileRead",
                "FileWrite" => "ScannerError_FileWrite",
                "FunctionTimedOut" => "ScannerError_FunctionTimedOut",
                "HardwareKey" => "ScannerError_HardwareKey",
                "ImageProcessingFailed" => "ScannerError_ImageProcessingFailed",
                "ImageScanFailed" => "ScannerError_ImageScanFailed",
                "InsufficientHardware" => "ScannerError_InsufficientHardware",
                "InvalidFileContent" => "ScannerError_InvalidFileContent",
                "InvalidFunction" => "ScannerError_InvalidFunction",
                "InvalidImage" => "ScannerError_InvalidImage",
                "InvalidParameter" => "ScannerError_InvalidParameter",
                "InvalidVersion" => "ScannerError_InvalidVersion",
                "MemoryAllocation" => "ScannerError_MemoryAllocation",
                "NoDataAvailable" => "ScannerError_NoDataAvailable",
                "NoSuchDevice" => "ScannerError_NoSuchDevice",
                "PermissionDenied" => "ScannerError_PermissionDenied",
                "ProgramFault" => "ScannerError_ProgramFault",
                "ResourceBusy" => "ScannerError_ResourceBusy",
                "ValidationCheckingFailed" => "ScannerError_ValidationCheckingFailed",
                _ => "ScannerError_Error",
            };
        }
    }
}
