/*
 * SignalR hub that binds each connection to the scanner service from the factory, keyed by the
 * connection id. On connect it registers three callbacks that forward scanner state, scan data and
 * error text to that one client as "stateChanged", "analyzeResult" and "errorResult". It starts
 * the scanner only if Connect returned Ok. With no service it reports NotFound to the client, and
 * on disconnect it releases that connection's registration. Exceptions while connecting go to the
 * client and the log instead of refusing the connection.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Common;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Interfaces;
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common.Hubs;

public class ScannerHub : Hub
{
    protected ILogger<ScannerHub> Logger { get; private set; }
    private readonly IScannerServiceFactory ScannerServiceFactory;
    
    public ScannerHub(ILogger<ScannerHub> logger, IScannerServiceFactory scannerServiceFactory)
    {
        Logger = logger;
        ScannerServiceFactory = scannerServiceFactory;
    }

    public override Task OnConnectedAsync()
    {
        var currentClient = Clients.Client(Context.ConnectionId);
        try
        {
            IScannerService? scannerService = ScannerServiceFactory.GetService();
            if (scannerService != null)
            {
                var connectResult = scannerService.Connect(Context.ConnectionId,
                                        ScannerHandler(currentClient),
                                        AnalyzeCallback(currentClient),
                                        ErrorCallback(currentClient));
                // Any other result code leaves the scanner unstarted for this connection, and this
                // hub sends the client nothing more about it.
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
        currentClient.SendAsync("stateChanged", ScannerState.NotFound);
        currentClient.SendAsync("errorResult", "The scanner not found.");
    }

    private Action<ScannerState> ScannerHandler(IClientProxy currentClient)
    {
        return (ScannerState state) => { currentClient.SendAsync("stateChanged", state); };
    }
    
    private Action<List<ScanData>> AnalyzeCallback(IClientProxy currentClient)
    {
        return (List<ScanData> scanData) =>
        {
            currentClient.SendAsync("analyzeResult", scanData);
        };
    }
    
    private Action<string> ErrorCallback(IClientProxy currentClient)
    {
        return (string errorMsg) => { currentClient.SendAsync("errorResult", errorMsg); };
    }

    public override Task OnDisconnectedAsync(Exception? exception)
    {
        // The service is looked up again because this hub instance is not the one that handled the
        // connect. When the factory returns null, nothing is disconnected.
        ScannerServiceFactory.GetService()?.Disconnect(Context.ConnectionId);

        return base.OnDisconnectedAsync(exception);
    }
}
