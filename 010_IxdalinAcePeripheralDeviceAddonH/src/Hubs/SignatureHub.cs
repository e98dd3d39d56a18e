/*
 * Starts a signature pad session for each SignalR connection and relays the pad's output to that
 * client. On connect it asks the factory for a service and connects it under the connection id
 * with three callbacks. These forward state, captured bitmap data and error messages as
 * stateChanged, signResult and errorResult. Capture starts only after a successful connect. On
 * disconnect it releases the session under the same connection id.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Interfaces;
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Hubs;

using Common = Ixdalin.Ace.PeripheralDeviceAddon.Common;

public class SignatureHub : Hub
{
    protected ILogger<SignatureHub> Logger { get; private set; }

    private readonly ISignatureServiceFactory SignatureServiceFactory;

    public SignatureHub(ILogger<SignatureHub> logger, ISignatureServiceFactory signatureServiceFactory)
    {
        Logger = logger;
        SignatureServiceFactory = signatureServiceFactory;
    }

    public override Task OnConnectedAsync()
    {
        var currentClient = Clients.Client(Context.ConnectionId);

        try
        {
            // A null service means no pad is available, and the client is told Disconnected plus a
            // not-found message instead.
            var signatureService = SignatureServiceFactory.GetService();

            if (signatureService != null)
            {
                // Initialize the signature pad connection and status.
                var connectionResult = signatureService.Connect(Context.ConnectionId, stateChangedCallback: (scannerState) =>
                {
                    // Send the result to the client through signalR
                    currentClient.SendAsync("stateChanged", scannerState);
                }, resultCallback: (bitmapData) =>
                {
                    // Send the result to the client through signalR
                    currentClient.SendAsync("signResult", bitmapData);
                }, errorCallback: (errorMsg) =>
                {
                    // Send the error message through signalR
                    currentClient.SendAsync("errorResult", errorMsg);
                });

                // Only start signature process when the signature pad is successfully connected.
                if (connectionResult.ResultCode == Common.Enums.ResultCode.Success)
                {
                    // Start takes the same connection id that was given to Connect; any other
                    // result code skips Start and sends nothing from here.
                    signatureService.Start(Context.ConnectionId);
                }
            }
            else
            {
                DeviceNotFound(currentClient);
            }
        }
        catch (Exception e)
        {
            // Unlike the scanner hub, the raw exception message goes to the client rather than a
            // localization key.
            currentClient.SendAsync("errorResult", e.Message);
            Logger.LogError(e, e.Message);
        }
        return base.OnConnectedAsync();
    }

    private void DeviceNotFound(IClientProxy currentClient)
    {
        currentClient.SendAsync("stateChanged", Signature.Enums.SignaturePadState.Disconnected);
        currentClient.SendAsync("errorResult", "The signature pad not found.");
    }

    public override Task OnDisconnectedAsync(Exception? exception)
    {
        var signatureService = SignatureServiceFactory.GetService();
        // The factory is asked again here instead of keeping a reference; when it returns null,
        // nothing is disconnected.
        signatureService?.Disconnect(Context.ConnectionId);

        return base.OnDisconnectedAsync(exception);
    }
}
