/*
 * SignalR hub that binds each connection to the signature pad service from the factory, keyed by
 * the connection id. On connect it registers callbacks that forward pad state, signature data as a
 * string and error text to that one client as "stateChanged", "signResult" and "errorResult". It
 * starts the pad only when Connect returns Ok. A missing service makes it report NotFound, and on
 * disconnect the connection's registration is released. Exceptions during connect are sent to the
 * client and logged, and the connection still completes.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Enums;
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common.Hubs;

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
            ISignatureService? scannerService = SignatureServiceFactory.GetService();
            if (scannerService != null)
            {
                var connectResult = scannerService.Connect(Context.ConnectionId,
                                        SignatureHandler(currentClient),
                                        SignatureCallback(currentClient),
                                        ErrorCallback(currentClient));
                // Start is skipped for any other result code, so a failed Connect leaves the pad
                // idle for this connection with no further message from this hub.
                if (connectResult.ResultCode == ResultCode.Ok)
                {
                    scannerService.Start(Context.ConnectionId);
                }
            }
            else
            {
                DeviceNotFound(currentClient);
            }
        }
        catch (Exception ex)
        {
            currentClient.SendAsync("errorResult", ex.Message);
            Logger.LogError(ex, ex.Message);
        }
        
        return base.OnConnectedAsync();
    }

    private void DeviceNotFound(IClientProxy currentClient)
    {
        currentClient.SendAsync("stateChanged", SignaturePadState.NotFound);
        currentClient.SendAsync("errorResult", "The signature pad not found.");
    }
    
    private Action<SignaturePadState> SignatureHandler(IClientProxy currentClient)
    {
        return (SignaturePadState scannerState) => { currentClient.SendAsync("stateChanged", scannerState); };
    }
    
    private Action<string> SignatureCallback(IClientProxy currentClient)
    {
        return (string bitmapData) =>
        {
            currentClient.SendAsync("signResult", bitmapData);
        };
    }
    
    private Action<string> ErrorCallback(IClientProxy currentClient)
    {
        return (string errorMsg) => { currentClient.SendAsync("errorResult", errorMsg); };
    }

    public override Task OnDisconnectedAsync(Exception? exception)
    {
        // Fetched again because hub instances do not persist between calls. A null service makes
        // this a no-op.
        SignatureServiceFactory.GetService()?.Disconnect(Context.ConnectionId);

        return base.OnDisconnectedAsync(exception);
    }
}
