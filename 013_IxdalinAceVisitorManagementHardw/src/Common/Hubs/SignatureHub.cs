/*
 * Binds each SignalR connection to a signature pad service from the factory. On connect it
 * registers callbacks, keyed by the connection id, for pad state, captured bitmap data (sent as
 * "signResult") and error messages. Signing starts only after Connect reports success. If the
 * factory returns null, the client is sent the NotExist state and a not-found message. Exceptions
 * are both reported to the client and logged. The connection id passed to Connect, Start and
 * Disconnect is the only state linking the three calls.
 */
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Interfaces;
using Ixdalin.Ace.VisitorManagement.Signature.Enums;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.Hardware.Common.Hubs
{
    public class SignatureHub : Hub
    {
        protected ILogger<SignatureHub> Logger { get; private set; }
        private readonly ISignatureServiceFactory SignatureServiceFactory;

        public SignatureHub(ILogger<SignatureHub> logger, ISignatureServiceFactory signatureServiceFactory)
        {
            this.Logger = logger;
            this.SignatureServiceFactory = signatureServiceFactory;
        }

        public override Task OnConnectedAsync()
        {
            var currentClient = Clients.Client(Context.ConnectionId);
            try
            {
                // A null service means no pad is available and is handled by DeviceNotFound.
                var signatureService = this.SignatureServiceFactory.GetService();
                if (signatureService != null)
                {
                    // Each callback captures this connection's proxy, so later events reach only
                    // the client that opened the session.
                    var connectToResult = signatureService.Connect(Context.ConnectionId, (scannerState) =>
                    {
                        currentClient.SendAsync("stateChanged", scannerState);
                    }, (bitmapData) =>
                    {
                        currentClient.SendAsync("signResult", bitmapData);
                    }, (errorMsg) =>
                    {
                        currentClient.SendAsync("errorResult", errorMsg);
                    });

                    // Any other result code leaves the pad unstarted, and no message is sent here.
                    if (connectToResult.ResultCode == ResultCode.Success)
                    {
                        signatureService.Start(Context.ConnectionId);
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
        /// Sends state, then error text, in that order.
        /// </summary>
        private void DeviceNotFound(IClientProxy currentClient)
        {
            currentClient.SendAsync("stateChanged", SignaturePadState.NotExist);
            currentClient.SendAsync("errorResult", "The signature pad not found.");
        }

        public override Task OnDisconnectedAsync( 
            Exception exception)
        {
            // The factory is queried again; the null-conditional skips Disconnect when it returns
            // no service.
            this.SignatureServiceFactory.GetService()?.Disconnect(Context.ConnectionId);
            return base.OnDisconnectedAsync(exception);
        }
    }
}
