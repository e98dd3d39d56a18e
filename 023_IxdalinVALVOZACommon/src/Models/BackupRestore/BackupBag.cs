namespace Ixdalin.VALVOZA.Common.Models.BackupRestore;

/// <summary>
/// Asks for an on-demand backup protected by the bag's password.
/// </summary>
public sealed class BackupBag : Bag
{
}
