/*
 * Stores, lists, fetches and deletes backup files in the backup folder named by the backup
 * configuration, and recognises them by the .mbkp extension. Saving turns a backup into bytes
 * through the interpreter and names the file after the header date. Listing reads only the header
 * of each file and skips any file that fails. Fetching and deleting look a backup up by the file
 * name the file service reports, and they throw BackupNotFoundException when no file matches.
 */
using System.Collections.Immutable;
using Ixdalin.VALVOZA.BackupRestore.Exceptions;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.BackupRestore.Operations;

internal sealed class BackupStore : IBackupStore
{
    /// <summary>
    /// Files without this extension are ignored by every lookup and by the listing.
    /// </summary>
    private const string _backupFileExtension = ".mbkp";
    private const string _backupFilePrefix = "backup-";
    /// <summary>
    /// File names take the form backup-yyyy-MM-dd_HH_mm_ss.mbkp on a 24-hour clock, so two backups
    /// dated within the same second get the same name.
    /// </summary>
    private const string _dateFormatForFileName = "yyyy-MM-dd_HH_mm_ss";

    private readonly ILogger<BackupStore> _logger;
    private readonly IFileService _fileService;
    private readonly IBackupFileInterpreter _interpreter;
    private readonly IBackupRestoreConfigurationService _backupRestoreConfigurationService;

    public BackupStore(ILogger<BackupStore> logger,
                       IFileService fileService,
                       IBackupFileInterpreter interpreter,
                       IBackupRestoreConfigurationService backupRestoreConfigurationService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
        _interpreter = interpreter ?? throw new ArgumentNullException(nameof(interpreter));
        _backupRestoreConfigurationService = backupRestoreConfigurationService ?? throw new ArgumentNullException(nameof(backupRestoreConfigurationService));
    }

    public async Task<ImmutableArray<byte>> GetBackupAsync(string backupName, CancellationToken cancellationToken)
    {
        string backupPath = await GetSpecificBackupPathAsync(backupName, cancellationToken);

        // Null means no file in the folder had a matching name.
        if (string.IsNullOrEmpty(backupPath))
        {
            throw new BackupNotFoundException("The backup with the name " + backupName + " was not found");
        }

        return await _fileService.GetFileContentAsync(backupPath, cancellationToken);
    }

    public async Task DeleteBackupAsync(string backupName, CancellationToken cancellationToken)
    {
        string backupPath = await GetSpecificBackupPathAsync(backupName, cancellationToken);

        if (string.IsNullOrEmpty(backupPath))
        {
            throw new BackupNotFoundException("The backup with the name " + backupName + " was not found");
        }
        _fileService.Delete(backupPath);
    }

    public async Task<IReadOnlyList<BackupInformation>> GetBackupsAsync(CancellationToken cancellationToken)
    {
        var listOfBackups = new List<BackupInformation>();
        BackupConfiguration backupConfiguration = await GetBackupConfigurationAsync(cancellationToken);

        // The folder is read from configuration on every call, so a changed backup folder takes
        // effect at the next listing.
        foreach (string backupFilePath in _fileService.GetFilesFromPath(backupConfiguration.CustomBackupFolder, _backupFileExtension))
        {
            BackupInformation backupInformation = GetFile(backupFilePath);

            // A file whose header cannot be read is logged and left out, so one bad file does not
            // fail the whole list.
            if (backupInformation is not null)
            {
                listOfBackups.Add(backupInformation);
            }
        }

        return listOfBackups;
    }

    public async Task SaveAsync(BackupFile backupFile, string password, CancellationToken cancellationToken)
    {
        // The interpreter decides from the header whether the password is hashed; this method
        // passes it on unchanged.
        byte[] rawFile = _interpreter.Interpret(backupFile, password);
        BackupConfiguration backupConfiguration = await GetBackupConfigurationAsync(cancellationToken);

        await _fileService.SaveAsync(rawFile, backupConfiguration.CustomBackupFolder, GetFileName(backupFile.BackupHeader.Date), cancellationToken);
    }

    private BackupInformation GetFile(string backupFilePath)
    {
        try
        {
            string fileName = _fileService.GetFileName(backupFilePath);

            using Stream safeStream = _fileService.GetFileStream(backupFilePath);

            // The reported size is the full stream length, while InterpretHeader reads only as far
            // as the delimiter.
            long fileSize = safeStream.Length;
            return new BackupInformation(_interpreter.InterpretHeader(safeStream), (ulong)fileSize, fileName);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Failed getting file information from backup file at path: '{Path}'.", backupFilePath);
            // Null tells GetBackupsAsync that the file could not be read.
            return null;
        }
    }

    private async Task<string> GetSpecificBackupPathAsync(string backupName, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(backupName);

        BackupConfiguration backupConfiguration = await GetBackupConfigurationAsync(cancellationToken);

        // Names are compared with ordinal string equality and the first match wins; a blank name
        // throws ArgumentException before any lookup.
        return _fileService.GetFilesFromPath(
                                   backupConfiguration.CustomBackupFolder,
                                   _backupFileExtension).FirstOrDefault(path => _fileService.GetFileName(path) == backupName);
    }

    private static string GetFileName(DateTimeOffset backupDate)
        => _backupFilePrefix + backupDate.ToString(_dateFormatForFileName) + _backupFileExtension;

    private async Task<BackupConfiguration> GetBackupConfigurationAsync(CancellationToken cancellationToken)
    {
        // The second element of the returned tuple is discarded.
        var (backupConfiguration, _) = await _backupRestoreConfigurationService.GetAsync(cancellationToken, true);
        return backupConfiguration;
    }
}
