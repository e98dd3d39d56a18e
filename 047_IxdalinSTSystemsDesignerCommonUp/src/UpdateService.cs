/*
 * Downloads and verifies update packages and tracks the latest known update. The constructor seeds
 * Updates from the host's stored list. CheckAsync asks the loader for current info, saves a list
 * of zero or one entries through the host and replaces Updates. DownloadAsync fetches the file and
 * rejects it unless its MD5 matches the hash in its info. It then writes the bytes to a temp path
 * named by file type and returns that path. Failures surface as UpdateServiceException.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Updater.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    /// <summary>
    /// Carries user-facing failure messages from DownloadAsync, optionally wrapping the underlying
    /// error.
    /// </summary>
    [Serializable]
    public sealed class UpdateServiceException : Exception
    {
        public UpdateServiceException(string message)
            : this(message, null)
        {
        }

        public UpdateServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class UpdateService : IUpdateService
    {
        /// <summary>
        /// The update type is appended as the extension, so Pdf gives
        /// "Safety-Systems-Designer-{0}.pdf". The placeholder is left for the temp file provider.
        /// </summary>
        private const string TempFileFormat = "Safety-Systems-Designer-{0}.";
        private const string UpdatesConfigKey = "Updates";

        private readonly IUpdatesHost _host;
        private readonly ITempFileProvider _tempFileProvider;
        private readonly IUpdatesLoader _updatesLoader;
        private readonly ILogger _logger;

        public UpdateService(IUpdatesHost host, ITempFileProvider tempFileProvider, IUpdatesLoader updatesLoader, ILogger logger)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _tempFileProvider = tempFileProvider;
            _updatesLoader = updatesLoader;
            _logger = logger;
            // Updates reflects the last stored check result until CheckAsync runs.
            Updates = _host.ReadStoredUpdates();
        }

        public IEnumerable<UpdateDataDTO> Updates { get; private set; }

        public async Task<string> DownloadAsync()
        {
            _logger.UserAction("Download new version");
            UpdateFileDTO response = await _updatesLoader.GetFile(_host.ApplicationId);
            // The loader returns null for not found, for other error statuses and for caught
            // exceptions alike.
            if (response == null)
            {
                _logger.Error("Update failed");
                throw new UpdateServiceException(Resources.UpdateLoadingFailed);
            }

            if (!CheckFileHash(response))
            {
                _logger.Error("Update file corrupted");
                throw new UpdateServiceException(Resources.UpdateFileCorrupted);
            }

            _logger.Info(new Lazy<string>(() => $"Downloaded version '{response.Info.Version}' for '{response.Info.Application}'"));

            string fileType = response.Info.Type.ToString().ToLower();
            string outputFilePath = _tempFileProvider.GetTempFileName(TempFileFormat + fileType);

            try
            {
                using (FileStream stream = new FileStream(outputFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    await stream.WriteAsync(response.File, 0, response.File.Length);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is System.Security.SecurityException || ex is ArgumentException)
            {
                // Only IO, security and argument errors are wrapped with the target path; other
                // exceptions propagate unchanged.
                throw new UpdateServiceException(string.Format(Resources.SavingFileToDiskFail, outputFilePath), ex);
            }
            
            return outputFilePath;
        }

        public async Task CheckAsync()
        {
            List<UpdateDataDTO> updatesList = new List<UpdateDataDTO>();
            UpdateDataDTO updatesData = await _updatesLoader.GetInfo(_host.ApplicationId);
            // A null result, whether from not found or from any failed request, leaves the list
            // empty, so the stored updates are cleared.
            if (updatesData != null)
            {
                updatesList.Add(updatesData);
            }

            _host.StoreUpdatesData(updatesList);
            Updates = updatesList;
        }

        private bool CheckFileHash(UpdateFileDTO dto)
        {
            MD5 md5 = MD5.Create();

            string responseHash = dto.Info.Hash;

            byte[] hashBytes = md5.ComputeHash(dto.File);
            // Each byte becomes two uppercase hex digits, so 0x0A, 0xFF gives "0AFF". The
            // case-insensitive compare below also accepts "0aff".
            string fileHash = string.Join("", hashBytes.Select(b => b.ToString("X2")));

            bool result = String.Compare(responseHash, fileHash, StringComparison.OrdinalIgnoreCase) == 0;

            return result;
        }
    }
}
