namespace Ixdalin.VALVOZA.Common.Models.BackupRestore;

/// <summary>
/// Asks for a restore of the given backup file, opened with the bag's password.
/// </summary>
public sealed class RestoreBag : Bag
{
    public Stream BackupFile { get; init; } = Stream.Null;
}
