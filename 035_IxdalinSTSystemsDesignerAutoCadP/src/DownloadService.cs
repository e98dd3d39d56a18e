namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Gateway
{
    using System.IO;
    using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
    using System.Linq;
    using System.Security.Cryptography;

    /// <summary>
    /// This file service knows everything about how to download assets to the users computer.
    /// </summary>
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.IDownloadService" />
    public class DownloadService : IDownloadService
    {
        private readonly string _tempFolderPath;

        private readonly IWebClientService _webClientService;

        private readonly string _tempFolder = "_autocad_plugin_blocks";

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadService"/> class.
        /// </summary>
        /// <param name="webClientService">The web client service.</param>
        public DownloadService(IWebClientService webClientService)
        {
            _webClientService = webClientService;
            var tempPath = Path.GetTempPath();
            // Every instance uses the same folder under the user's temp path, so downloads persist
            // across sessions and instances.
            _tempFolderPath = Path.Combine(tempPath, _tempFolder);

            // CreateDirectory would also succeed on an existing folder; the check only skips the
            // call.
            if (!Directory.Exists(_tempFolderPath))
            {
                Directory.CreateDirectory(_tempFolderPath);
            }
        }

        /// <summary>
        /// Downloads a file from the given URI to a temporary file and provides the path to the downloaded file.
        /// </summary>
        /// <param name="uri">The uri to a file.</param>
        /// <returns>
        /// The path to the downloaded file.
        /// </returns>
        /// <remarks>
        /// We using a temporary folder <seealso cref="_tempFolderPath"/>, because of the reason, we can
        /// not define the .dwg file as a full qualified file name in a <see cref="Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model.Connector"/>.
        /// This why, we must copy the downloaded download file next to the project file to use a relative path as a reference.
        /// </remarks>
        public string DownloadFile(System.Uri uri)
        {
            // The last URI segment names the cached file; it is kept in a folder derived from the
            // full URI, so two URIs that end in the same segment get separate cache entries.
            var fileName = uri.Segments.Last().ToString();
            var uriFolderPath = Path.Combine(_tempFolderPath, GetUriFolderName(uri));
            Directory.CreateDirectory(uriFolderPath);
            var destinationFilePath = Path.Combine(uriFolderPath, fileName);

            // A file that already exists is reused as is, so a partial or outdated file stays in
            // the cache until it is deleted by hand.
            if (!File.Exists(destinationFilePath))
            {
                _webClientService.DownloadFile(uri, destinationFilePath);
            }

            return destinationFilePath;
        }

        private static string GetUriFolderName(System.Uri uri)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(uri.AbsoluteUri));
                return System.BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }
}
