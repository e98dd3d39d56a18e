/*
 * Binds each SignalR connection to a scanner service from the factory. On connect it registers
 * three callbacks keyed by the connection id: state changes, scan data and error messages.
 * Scanning starts only when Connect reports success. If the factory returns null, the client gets
 * a Disconnected state and a not-found message instead. The same connection id links Connect,
 * Start and Disconnect, so a service can tell its clients apart.
 */
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Scanner.Enums;
using Ixdalin.Ace.VisitorManagement.Scanner.Interfaces;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.Hardware.Common.Hubs
{
    public class ScannerHub : Hub
    {
        protected ILogger<ScannerHub> Logger { get; private set; }
        private readonly IScannerServiceFactory ScannerServiceFactory;

        public ScannerHub(ILogger<ScannerHub> logger, IScannerServiceFactory scannerServiceFactory)
        {
            this.Logger = logger;
            this.ScannerServiceFactory = scannerServiceFactory;
        }

        public override Task OnConnectedAsync()
        {
            var currentClient = Clients.Client(Context.ConnectionId);
            try
            {
                // A null service means no scanner is available and leads to the else branch below.
                var scannerService = this.ScannerServiceFactory.GetService();
                if (scannerService != null)
                {
                    // The lambdas capture currentClient, so events the service raises later reach
                    // only this connection.
                    var connectToResult = scannerService.Connect(Context.ConnectionId, (scannerState) =>
                    {
                        currentClient.SendAsync("stateChanged", scannerState);
                    }, (scanDatas) =>
                    {
                        currentClient.SendAsync("analyzeResult", scanDatas);
                    }, (errorMsg) =>
                    {
                        currentClient.SendAsync("errorResult", errorMsg);
                    });

                    // Any result other than Success skips Start, and the hub itself sends nothing
                    // to the client in that case.
                    if (connectToResult.ResultCode == ResultCode.Success)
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

        /// <summary>
        /// Sends the state before the error text so a client can update its status before showing
        /// the message.
        /// </summary>
        private void DeviceNotFound(IClientProxy currentClient)
        {
            currentClient.SendAsync("stateChanged", ScannerState.Disconnected);
            currentClient.SendAsync("errorResult", "The scanner not found.");
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // The factory is asked again here, not the instance from connect. The null-conditional
            // turns disconnect into a no-op when no service comes back.
            this.ScannerServiceFactory.GetService()?.Disconnect(Context.ConnectionId);
            return base.OnDisconnectedAsync(exception);
        }
    }
}
