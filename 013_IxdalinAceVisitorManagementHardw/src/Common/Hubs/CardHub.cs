/*
 * Starts a card read when a SignalR client connects, using the port value read from the
 * AppSettings:CardReaderPort setting. Whenever the card service invokes its callback, the card is
 * pushed to that same connection as "cardReaderResult". Exceptions thrown while starting the read
 * are sent to the client as "errorResult" and logged. On disconnect the card service is told to
 * disconnect.
 */
using Ixdalin.Ace.VisitorManagement.Card.Interfaces;
using Ixdalin.Ace.VisitorManagement.Card.Model;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.Hardware.Common.Hubs
{
    public class CardHub : Hub
    {
        protected ILogger<CardHub> Logger { get; private set; }
        protected ICardService CardService { get; private set; }
        protected IConfiguration Configuration { get; private set; }

        public CardHub(ILogger<CardHub> logger, ICardService cardService, IConfiguration configuration)
        {
            this.Logger = logger;
            this.CardService = cardService;
            this.Configuration = configuration;
        }

        public override Task OnConnectedAsync()
        {
            // The proxy is taken before the try so that both the callback and the catch block can
            // reach this connection. Hub instances are short-lived, so the callback must not use
            // Context later.
            var currentClient = Clients.Client(Context.ConnectionId);
            try
            {
                // If the key is absent, GetSection returns an empty section whose Value is null,
                // and ReadCard receives that null.
                var cardPort = this.Configuration.GetSection("AppSettings:CardReaderPort");
                CardService.ReadCard(cardPort.Value, (card) =>
                {
                    currentClient.SendAsync("cardReaderResult", card);
                } );
            } catch (Exception ex)
            {
                currentClient.SendAsync("errorResult", ex.Message);
                Logger.LogError(ex, ex.Message);
            }            
            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // No connection id is passed, so this call is the same whichever client leaves.
            CardService.Disconnect();
            return base.OnDisconnectedAsync(exception);
        }
    }
}
