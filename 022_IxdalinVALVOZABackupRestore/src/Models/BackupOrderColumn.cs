/*
 * Columns a backup list can be ordered by, with None as the zero default.
 */
namespace Ixdalin.VALVOZA.BackupRestore.Models;
public enum BackupOrderColumn
{
    None,
    CreationDate,
    OperationType,
    UserName,
}
