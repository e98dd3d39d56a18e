using System;
using System.IO;

namespace Ixdalin.Ace.Hosting.Constants
{
    /// <summary>
    /// Paths shared by the ACE services.
    /// </summary>
    public static class PathConstants
    {
        /// <summary>
        /// Registry key (under HKEY_LOCAL_MACHINE) that holds one sub key per API, named after its display name,
        /// with the values ApiKey, ApiClientId and ApiClientSecret.
        /// </summary>
        public const string ApiKeysPath = @"SOFTWARE\WOW6432Node\Ixdalin Sicherheitssysteme\Access Management System\ApiKeys";

        /// <summary>
        /// Folder of the services' log files (%ProgramData%\Ixdalin\BAS\Logs); each service writes below it in a folder of its own.
        /// </summary>
        public static readonly string LogPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Ixdalin", "BAS", "Logs");
    }
}
