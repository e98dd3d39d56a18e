using System;
using System.Globalization;
using System.Resources;
using Ixdalin.VALVOZA.AMS.Integration.Provider;
using Ixdalin.VALVOZA.Common.Languages;

namespace Ixdalin.VALVOZA.Providers
{
    /// <summary>
    /// Defines the <see cref="ResourcesProvider" />
    /// </summary>
    internal sealed class ResourcesProvider : IResourcesProvider
    {
        private readonly ICurrentUserProvider _currentUserProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourcesProvider"/> class.
        /// </summary>
        /// <param name="currentUserProvider"></param>
        public ResourcesProvider(ICurrentUserProvider currentUserProvider)
        {
            _currentUserProvider = currentUserProvider ?? throw new ArgumentNullException(nameof(currentUserProvider));
        }

        public string ResourceByName(string name, params object[] args)
        {
            // Falls back to en-US when the current user has no language.
            var cultureInfo = _currentUserProvider.Language ?? new CultureInfo("en-US");
            var resourceManager = new ResourceManager(typeof(Resources));

            // A missing key throws instead of returning the name, so unknown names surface as
            // ArgumentOutOfRangeException.
            var localizedString = resourceManager.GetString(name, cultureInfo) ??
                throw new ArgumentOutOfRangeException(
                    nameof(name), $"The resource '{name}' does not exist for the requested language '{cultureInfo.Name}'.");

            // For example, "{0} of {1}" with args 3 and 5 gives "3 of 5"; a placeholder index
            // beyond args throws FormatException.
            return string.Format(localizedString, args);
        }
    }
}
