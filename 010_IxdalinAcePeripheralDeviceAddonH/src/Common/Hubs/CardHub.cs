/*
 * SignalR hub that passes every card service from the factory a callback bound to the newly
 * connected client, so card results go back to that client as "cardReaderResult" messages. A
 * static counter shared by all hub instances tracks open connections. Readers are released once
 * that count falls to zero. Start-up failures are sent to the client as "errorResult" and logged,
 * and the connection still completes.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Model;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common.Hubs;

/// <summary>
/// Starts every card reader for each new connection and stops all of them when the last connection leaves.
/// </summary>
public class CardHub : Hub
{
    
    protected ILogger<CardHub> Logger { get; private set; }
    protected ICardServiceFactory CardServiceFactory { get; private set; }

    /// <summary>
    /// Static because SignalR creates a fresh hub instance for each call, so an instance field
    /// would not live from connect to disconnect. Interlocked keeps concurrent connects and
    /// disconnects from losing updates.
    /// </summary>
    private static int _connectionCount;
    
    public CardHub(ILogger<CardHub> logger, ICardServiceFactory cardServiceFactory)
    {
        Logger = logger;
        CardServiceFactory = cardServiceFactory;
    }
    
    public override Task OnConnectedAsync()
    {
        Interlocked.Increment(ref _connectionCount);
        var currentClient = Clients.Client(Context.ConnectionId);
        try
        {
            int errorCount = 0;
            foreach (var cardService in CardServiceFactory.GetServices())
            {
                var result = cardService.ReadCard(CardReaderCallback(currentClient));
                if (result.ResultCode == ResultCode.Error)
                {
                    errorCount++;
                }
            }

            // Throws only when every service reported Error. For example, 2 errors from 2 services
            // throws, while 1 error from 2 services continues with the working reader.
            if (errorCount == CardServiceFactory.GetServices().Count)
            {
                throw new Exception("Card reader doesn't work properly");
            }
        }
        catch(Exception ex)
        {
            currentClient.SendAsync("errorResult", ex.Message);
            Logger.LogError(ex, ex.Message);
        }
        
        return base.OnConnectedAsync();
    }
    
    private Action<Card.Model.Card?> CardReaderCallback(IClientProxy currentClient)
    {
        return (Card.Model.Card? card) =>
        {
            currentClient.SendAsync("cardReaderResult", card);
        };
    }

    public override Task OnDisconnectedAsync(Exception? exception)
    {
        // Decrement returns the new value. With two clients, the first to leave brings it to 1 and
        // returns early.
        if (Interlocked.Decrement(ref _connectionCount) > 0)
            return base.OnDisconnectedAsync(exception);

        foreach (var cardService in CardServiceFactory.GetServices())
        {
            // All readers are disconnected only when the last connected client leaves.
            cardService.Disconnect();
        }

        return base.OnDisconnectedAsync(exception);
    }
}
