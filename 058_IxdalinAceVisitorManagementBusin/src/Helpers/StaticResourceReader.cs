/*
 * Loads named HTML or DOCX templates from a static_files folder through an IFileProvider. It
 * returns the file name, a content type guessed from the extension and, when asked, the file's
 * bytes. The static overload builds a physical provider over ClientApp/build under the application
 * base directory and delegates to the instance method. Any failure while locating or reading the
 * file is logged and turns into null.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using System.Globalization;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    public class StaticResourceReader
    {
        private const string StaticFilesRoot = "static_files";
        private readonly IFileProvider _fileProvider;
        private readonly ILogger _logger;

        public StaticResourceReader(IFileProvider fileProvider, ILogger logger)
        {
            _fileProvider = fileProvider ?? throw new ArgumentNullException(nameof(fileProvider));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public FileData? FileDataFromResourceByName(string staticResourceName, CultureInfo cultureInfo, bool withValue, bool includeCultureName = false)
        {
            try
            {
                var fileInfo = GetFileInfo(staticResourceName, cultureInfo, includeCultureName);

                var provider = new FileExtensionContentTypeProvider();
                // An extension with no known mapping leaves contentType null.
                provider.TryGetContentType(fileInfo.Name, out var contentType);

                byte[]? fileBuff = null;
                // When withValue is false the file is never opened, so a FileData comes back even
                // if the file does not exist.
                if (withValue)
                {
                    using var stream = fileInfo.CreateReadStream();
                    using var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    fileBuff = memoryStream.ToArray();
                }

                return new FileData
                {
                    ContentType = contentType,
                    FileName = fileInfo.Name,
                    FileValue = fileBuff,
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Can't open resource file by {staticResourceName}", staticResourceName);
            }

            return null;
        }

        /// <summary>
        /// The form the services call: reads the resource from the static files beside the running program
        /// (GetPathFolder), logging through the caller's logger. withBOM reads the file's bytes as stored (false
        /// gives only name and content type); replaceVariables takes the culture's own file, falling back to en-us.
        /// </summary>
        public static FileData? FileDataFromResourceByName(string staticResourceName, CultureInfo cultureInfo, bool withBOM, ILogger logger, bool replaceVariables = false)
        {
            var root = GetPathFolder(string.Empty);
            if (!Directory.Exists(root))
            {
                logger.LogError("Can't open resource file by {staticResourceName}: no folder {root}", staticResourceName, root);
                return null;
            }
            // The provider lives only for this call; the bytes are copied into the FileData before
            // it is disposed.
            using var fileProvider = new PhysicalFileProvider(root);
            return new StaticResourceReader(fileProvider, logger).FileDataFromResourceByName(staticResourceName, cultureInfo, withBOM, replaceVariables);
        }

        public static string GetPathFolder(string folder)
            => Path.Combine(AppContext.BaseDirectory, "ClientApp", "build", folder);

        /// <summary>
        /// Builds static_files/name[.culture].extension. The extension is docx if the name contains
        /// docx in any case and html otherwise, and every docx is removed from the name. With
        /// includeCultureName and de-DE, "letterdocx" gives letter.de-DE.docx, falling back to
        /// letter.en-us.docx when that file is missing; without includeCultureName both lookups use
        /// the same path.
        /// </summary>
        private IFileInfo GetFileInfo(string name, CultureInfo cult, bool includeCultureName)
        {
            var extension = "html";
            if (IsDocx(name))
            {
                extension = "docx";
                name = name.Replace("docx", string.Empty, StringComparison.InvariantCultureIgnoreCase);
            }

            string cultureName = includeCultureName ? "." + cult.Name : string.Empty;
            var item = _fileProvider.GetFileInfo(Path.Combine(StaticFilesRoot, name + cultureName + "." + extension));
            // If the fallback is missing too it is still returned; reading it then fails and the
            // failure is logged.
            if (!item.Exists)
            {
                item = _fileProvider.GetFileInfo(Path.Combine(StaticFilesRoot, name + (includeCultureName ? ".en-us" : string.Empty) + "." + extension));
            }

            return item;
        }

        private static bool IsDocx(string name)
        {
            return name.Contains("docx", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
