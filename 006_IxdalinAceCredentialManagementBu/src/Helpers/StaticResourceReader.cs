/*
 * Loads HTML pages shipped under ClientApp/build/static_files in the application's base directory,
 * optionally picking one per culture. FileDataFromResourceByName resolves the path with
 * GetFilePath, derives the content type from the file extension, and reads the bytes only when
 * withValue is set; any failure is logged and gives null.
 */
using System;
using System.IO;
using System.Globalization;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class StaticResourceReader
    {
        public static FileData FileDataFromResourceByName(string staticResourceName,
              CultureInfo cultureInfo, bool withValue, ILogger logger, bool includeCultureName = false)
        {
            try
            {
                var directoryPathFolder = GetPathFolder("static_files");
                var path = GetFilePath(staticResourceName, cultureInfo, directoryPathFolder, includeCultureName);
                var fileName = Path.GetFileName(path);
                string contentType = null;
                // ContentType stays null when the provider does not know the extension.
                new FileExtensionContentTypeProvider().TryGetContentType(fileName, out contentType);

                // Without withValue the file is never opened, so a missing file still yields a
                // FileData with a name.
                return new FileData
                {
                    ContentType = contentType,
                    FileName = fileName,
                    FileValue = withValue ? File.ReadAllBytes(path) : null
                };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Can't open resource file by { staticResourceName }");
            }

            return null;
        }

        /// <summary>
        /// Build filepath <paramref name="pathFolder"/> name culture specific compact
        /// </summary>
        /// <param name="name">file name without extension and file</param>
        private static string GetFilePath(string name, CultureInfo cult, string pathFolder, bool includeCultureName)
        {
            var extension = "html";
            var cultureDash = includeCultureName ? $".{ cult.Name }" : string.Empty;
            // For the name welcome and the culture fr-FR this is welcome.fr-FR.html with
            // includeCultureName, otherwise welcome.html.
            var pathFile = Path.Combine(pathFolder, $"{ name }{ cultureDash }.{ extension}");

            // First try culture specific then Default en-us
            if (!File.Exists(pathFile))
            {
                // The fallback is welcome.en-us.html, or the same culture-free path again; the
                // result is returned even if that file does not exist either.
                pathFile = Path.Combine(pathFolder, $"{ name }{ (includeCultureName ? ".en-us" : string.Empty) }.{ extension}");
            }

            return pathFile;
        }

        public static string GetPathFolder(string folder = "static_files")
            => Path.Combine(AppContext.BaseDirectory, "ClientApp", "build", folder);
    }
}
