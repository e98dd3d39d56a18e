/*
 * A SignalR hub that only authenticated callers can join and that defines no callable methods of
 * its own. It logs each connection and disconnection with the connection id, then defers to the
 * base Hub.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Hubs
{
    [Authorize]
    public sealed class BackupRestoreHub : Hub
    {
        private readonly ILogger<BackupRestoreHub> _logger;

        public BackupRestoreHub(ILogger<BackupRestoreHub> logger)
        {
            // A null logger fails at construction rather than on the first connection.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        #region Overrides 
        public override Task OnConnectedAsync()
        {
            _logger.LogInformation("{Hub} Client Connected. ConnectionId={connectionId}",
                nameof(BackupRestoreHub),
                Context.ConnectionId);

            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // The exception is null when the client closed the connection cleanly, so a null value
            // logged here is not an error.
            _logger.LogInformation("{Hub} Client disconnected: ConnectionId={connectionId}, Exception={exception}",
                nameof(BackupRestoreHub),
                Context.ConnectionId,
                exception);

            return base.OnDisconnectedAsync(exception);
        }
        #endregion
    }
}
