namespace Ixdalin.VALVOZA.Models.SignalR;

using Ixdalin.VALVOZA.Domain.Events.Synchronization;

/// <summary>
///     Configuration Sync Notification.
/// </summary>
/// <seealso cref="IEquatable{SyncNotification}" />
internal record SyncNotification
{
    /// <summary>
    ///     Gets a value indicating whether successful.
    /// </summary>
    /// <value>
    ///     <c>true</c> if successful; otherwise, <c>false</c>.
    /// </value>
    public bool Successful { get; init; }

    /// <summary>
    ///     Gets the Sync action detail.
    /// </summary>
    /// <value>
    ///     The configuration.
    /// </value>
    public SynchronizationAction Action { get; init; }
}
