/*
 * Backup file reading contract: parse a stream into a BackupFile with a password, produce bytes
 * from a BackupFile with a password, or read only the header.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Operations;

internal interface IBackupFileInterpreter
{
    BackupFile Interpret(Stream file, string password);

    byte[] Interpret(BackupFile backupFile, string password);

    BackupHeader InterpretHeader(Stream file);
}
