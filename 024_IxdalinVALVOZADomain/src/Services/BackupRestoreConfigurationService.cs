/*
 * Reads and writes a backup configuration that is stored as one serialized record under a fixed
 * key in the configuration repository. Reads fetch the record and deserialize it. Unless the
 * caller asks otherwise, they then blank the backup folder when it holds the default value. Writes
 * hash any supplied password, fill in the default folder, serialize the configuration and update
 * the record with the caller's concurrency token. They then save through the unit of work and
 * throw if the save fails. Each returned byte array is the record's row version, which the caller
 * passes back as the token on its next update.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.Services
{
    internal sealed class BackupRestoreConfigurationService : IBackupRestoreConfigurationService
    {
        /// <summary>
        /// The single repository key shared by every read and write in this class.
        /// </summary>
        private const string Key = "BackupRestoreConfig";
        private readonly IConfigurationSerializer _serializer;
        private readonly IConfigurationRepository _repository;
        private readonly IHashing _hashing;

        public BackupRestoreConfigurationService(
            IConfigurationRepository repository,
            IConfigurationSerializer serializer,
            IHashing hashing)
        {
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _hashing = hashing ?? throw new ArgumentNullException(nameof(hashing));
        }

        /// <summary>
        /// Passing exposeDefaultBackupFolderValue as true returns the stored default folder
        /// unchanged instead of blanking it.
        /// </summary>
        public async Task<(BackupConfiguration, byte[])> GetAsync(CancellationToken cancellationToken, bool exposeDefaultBackupFolderValue = false)
        {
            var configurationResult = await _repository.GetAsync(Key, cancellationToken);

            if (configurationResult is null)
            {
                throw new BackupRestoreConfigurationNotFoundException("BackupConfiguration was not found");
            }

            // A null result or an object of another type is reported as not found, so callers
            // never receive a null configuration.
            if (_serializer.Deserialize(configurationResult.Value, typeof(BackupConfiguration)) is not BackupConfiguration backupConfiguration)
            {
                throw new BackupRestoreConfigurationNotFoundException("BackupConfiguration could not be deserialized");
            }

            if (!exposeDefaultBackupFolderValue)
            {
                // The default backup folder value should be cleaned when fetching the backup configuration from the database
                backupConfiguration.CleanBackupFolderIfDefaultValue();
            }

            return (
                backupConfiguration: backupConfiguration,
                concurrencyToken: configurationResult.RowVersion);
        }

        /// <summary>
        /// Mutates the caller's object: its password is replaced by the deterministic hash and its
        /// folder is set to the default. Only this overload can create the record when none exists
        /// yet.
        /// </summary>
        public async Task<(DomainResponse, byte[])> UpdateAsync(BackupConfiguration? backupConfiguration, byte[]? concurrencyToken, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(backupConfiguration);

            // The password is validated in its unhashed form, before it is hashed on the next
            // step.
            if (!ValidatePassword(backupConfiguration.Password))
            {
                throw new BackupRestoreConfigurationBadPasswordException();
            }

            // Hash the password before serializing and storing the configuration
            backupConfiguration.UpdatePassword(_hashing.DeterministicHash(backupConfiguration.Password));

            // Set the default backup folder value before serializing and storing the configuration
            backupConfiguration.SetDefaultBackupFolderValue();

            var serializedConfig = _serializer.Serialize(backupConfiguration, typeof(BackupConfiguration));

            var configuration = await _repository.GetAsync(Key, cancellationToken);

            // A missing record is added without using the token; an existing record is updated and
            // checked against the caller's token.
            if (configuration is null)
            {
                configuration = new Configuration(Key, serializedConfig);
                configuration = _repository.Add(configuration);
            }
            else
            {
                configuration.Update(serializedConfig);
                _repository.Update(configuration, concurrencyToken);
            }

            var response = await _repository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

            if (!response.Successful)
            {
                // Throws the exception carried in the save response if there is one, and a generic
                // DatabaseException otherwise.
                throw response.Error?.Exception ?? new DatabaseException();
            }

            return (response, configuration.RowVersion);
        }

        /// <summary>
        /// Changes only the folder and the intervals of an existing record; GetConfigurationAsync
        /// throws not-found when no record exists.
        /// </summary>
        public async Task<(BackupConfiguration, byte[])> UpdateAsync(bool isCustomBackupFolder, string customBackupFolder, ushort backupInterval, ushort retentionPolicyInterval, byte[]? concurrencyToken, CancellationToken cancellationToken = default)
        {
            var (configuration, backupConfiguration) = await GetConfigurationAsync(cancellationToken);

            backupConfiguration.Update(
                backupInterval,
                retentionPolicyInterval,
                isCustomBackupFolder,
                customBackupFolder);

            await SerializeAndSaveAsync(backupConfiguration, configuration, concurrencyToken, cancellationToken);

            // After serializing, unset the backup folder to not expose it
            if (!isCustomBackupFolder)
            {
                backupConfiguration.CleanBackupFolderIfDefaultValue();
            }

            // The returned configuration keeps the password as stored, which is the hash and not
            // the plain text.
            return (backupConfiguration, configuration.RowVersion);
        }

        /// <summary>
        /// The record is loaded before the password is checked, so a missing record throws
        /// not-found even when the password is blank.
        /// </summary>
        public async Task<(BackupConfiguration, byte[])> UpdateAsync(string password, byte[]? concurrencyToken, CancellationToken cancellationToken = default)
        {
            var (configuration, backupConfiguration) = await GetConfigurationAsync(cancellationToken);

            // This path rejects only a null, empty or whitespace password.
            if (string.IsNullOrWhiteSpace(password))
            {
                throw new BackupRestoreConfigurationBadPasswordException();
            }

            backupConfiguration.UpdatePassword(_hashing.DeterministicHash(password));

            await SerializeAndSaveAsync(backupConfiguration, configuration, concurrencyToken, cancellationToken);

            // After serializing, unset the backup folder to not expose it
            if (!backupConfiguration.IsCustomBackupFolder)
            {
                backupConfiguration.CleanBackupFolderIfDefaultValue();
            }

            return (backupConfiguration, configuration.RowVersion);
        }

        public bool ValidatePassword(string password)
        {
            return BackupConfiguration.ValidateUnhashedPassword(password);
        }

        /// <summary>
        /// Shared loader for the partial updates; it returns the tracked record together with its
        /// deserialized content, so SerializeAndSaveAsync can write back into the same record.
        /// </summary>
        private async Task<(Configuration, BackupConfiguration)> GetConfigurationAsync(CancellationToken cancellationToken)
        {
            var configuration = await _repository.GetAsync(Key, cancellationToken);

            if (configuration is null)
            {
                throw new BackupRestoreConfigurationNotFoundException("BackupConfiguration was not found");
            }

            if (_serializer.Deserialize(configuration.Value, typeof(BackupConfiguration)) is not BackupConfiguration backupConfiguration)
            {
                throw new BackupRestoreConfigurationNotFoundException("BackupConfiguration could not be deserialized");
            }

            return (configuration, backupConfiguration);
        }

        /// <summary>
        /// Expects a record that already exists; it always updates with the token and never adds.
        /// </summary>
        private async Task SerializeAndSaveAsync(BackupConfiguration backupConfiguration, Configuration configuration, byte[]? concurrencyToken, CancellationToken cancellationToken)
        {
            // Set the default backup folder value before serializing and saving the configuration
            backupConfiguration.SetDefaultBackupFolderValue();

            var serializedConfig = _serializer.Serialize(backupConfiguration, typeof(BackupConfiguration));

            configuration.Update(serializedConfig);
            _repository.Update(configuration, concurrencyToken);

            var response = await _repository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

            if (!response.Successful)
            {
                throw response.Error?.Exception ?? new DatabaseException();
            }
        }
    }
}
