using System.Diagnostics;
using System.Reflection;
using Ixdalin.VALVOZA.Common.Models.Misc;
using Ixdalin.VALVOZA.Common.Providers;

namespace Ixdalin.VALVOZA.Providers
{
    /// <summary>
    /// Defines the <see cref="VersionProvider" />
    /// </summary>
    internal sealed class VersionProvider : IVersionProvider
    {
        private readonly VersionModel _version;

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionProvider"/> class.
        /// </summary>
        public VersionProvider() => _version = GetInternalVersion();

        public VersionModel GetVersion() => _version;

        private static VersionModel GetInternalVersion()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Assembly version and file product version are read separately and may differ; a
            // missing value becomes an empty string, never null.
            var versionString = assembly.GetName().Version?.ToString();
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

            var version = new VersionModel
            {
                Id = "AccessManagementSystemValvozaApi",
                Name = "Access Management System VALVOZA API",
                Description = "Provides services related to VALVOZA for Access Management System.",
                IsApi = true,
                Version = versionString ?? string.Empty,
                ProductVersion = fileVersionInfo.ProductVersion ?? string.Empty
            };

            return version;
        }
    }
}
