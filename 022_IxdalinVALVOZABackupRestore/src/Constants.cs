/*
 * Constants shared within the backup-restore code: two page sizes and the backup file extension.
 */
namespace Ixdalin.VALVOZA.BackupRestore;

internal static class Constants
{
    internal const int DefaultBackupPageSize = 500;
    internal const int DeviceAssigmentsPageSize = 5000;
    internal const string BackupExtension = ".mbkp";
}
