/*
 * Backup notification with the Deleted action that also carries the deleted backup's information;
 * the constructor throws ArgumentNullException when that information is null, so handlers can rely
 * on it.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Events;

public sealed class BackupDeletedDomainEvent : BackupDomainEvent
{
  public BackupDeletedDomainEvent(BackupInformation backupInformation, UserContext? userContext = null, bool onDemand = false)
    : base(BackupRestoreActions.Deleted, userContext, onDemand)
  {
    BackupInformation = backupInformation ?? throw new ArgumentNullException(nameof(backupInformation));
  }

  public BackupInformation BackupInformation { get; }
}
