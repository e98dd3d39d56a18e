using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.Common.Models.BackupRestore;

/// <summary>
/// An on-demand backup or restore request, handed from the caller to the backup/restore
/// service: who asked for it and the password of the backup. An automatic backup has no bag.
/// </summary>
public abstract class Bag
{
    public UserContext? UserContext { get; init; }

    public string Password { get; init; } = string.Empty;
}
