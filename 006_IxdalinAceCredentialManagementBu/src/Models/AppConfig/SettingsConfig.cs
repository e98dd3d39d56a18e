/*
 * Groups application settings. Sync interval, batch size and the two start-over timeouts have
 * defaults that apply when configuration leaves them unset.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig
{
    public class SettingsConfig
    {
        public int PageSizeNumberOfPersons { get; set; }
        public int MaximumUploadFileSizeBytes { get; set; }
        /// <summary>
        /// Takes fractional minutes, for example 0.5 for thirty seconds.
        /// </summary>
        public double PersonSyncTimeMinutes { get; set; } = 5;
        public int AceSynchronizeBatchSize { get; set; } = 100;
        public int StartoverTimeoutAskSeconds { get; set; } = 15;
        public int StartoverTimeoutResetSeconds { get; set; } = 10;
        public IdentityServerConfig IdentityServer { get; set; }
        /// <summary>
        /// Static, so configuration binding does not set it, and each access builds a new
        /// one-element array.
        /// </summary>
        public static IEnumerable<string> DenyFiles => new string[]
        {
            ".svg"
        };

        /// <summary>
        /// Initialized so MobileAccess is non-null even when its section is absent.
        /// </summary>
        public MobileAccessConfig MobileAccess { get; set; } = new MobileAccessConfig();
    }
}
