/*
 * A SignalR hub restricted to authenticated users. It exposes no methods and only logs the
 * connection id on connect and disconnect, then calls the base Hub implementation so normal
 * lifecycle handling still runs.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Hubs
{
    [Authorize]
    public sealed class SynchronizationHub : Hub
    {
        private readonly ILogger<SynchronizationHub> _logger;

        public SynchronizationHub(ILogger<SynchronizationHub> logger)
        {
            // The constructor throws on a null logger, so the hub never runs without one.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        #region Overrides 
        public override Task OnConnectedAsync()
        {
            _logger.LogInformation("{Hub} Client Connected. ConnectionId={connectionId}",
                nameof(SynchronizationHub),
                Context.ConnectionId);

            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // Exception stays null for a clean client disconnect and carries the cause otherwise.
            _logger.LogInformation("{Hub} Client disconnected: ConnectionId={connectionId}, Exception={exception}",
                nameof(SynchronizationHub),
                Context.ConnectionId,
                exception);

            return base.OnDisconnectedAsync(exception);
        }
        #endregion
    }
}
