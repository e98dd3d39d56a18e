/*
 * Stores and reads registration state in the application configuration: the registration country,
 * a registration marker, an offline registration code and the server URL. Each value has its own
 * key. Set takes the value first and the key second.
 */
using System;
using System.Globalization;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Ixdalin.ST.SystemsDesigner.Foundation;
using IConfiguration = Ixdalin.ST.SystemsDesigner.Foundation.IConfiguration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    /// <summary>
    /// This class implements IRegistrationServiceHost to provide the Registration service library with
    /// functions that are specific to the root application.
    /// </summary>
    internal class RegistrationServiceHost : IRegistrationServiceHost, IApplicationDataProvider
    {
        private const string AppID = "SSD";
        private const string RegistrationCountryKey = "RegistrationCountry";
        private const string DefaultProjectCountryKey = "ProjectCountry";
        private const string RegistrationMarkerKey = "RegistrationMarker";
        private const string OfflineRegistrationCodeKey = "OfflineRegistrationCode";
        private const string ServerUrlKey = "ServerURL";

        private readonly IConfiguration _config;

        public RegistrationServiceHost(IConfiguration config)
        {
            this._config = config;
        }

        public string ApplicationID => AppID;
        /// <summary>
        /// The version comes from the assembly that contains this class.
        /// </summary>
        public string ApplicationVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public string ReadBaseUrl()
        {
            return this._config.GetValue<string>(ServerUrlKey);
        }

        public ApplicationSettings ReadApplicationSettings()
        {
            var countryInfo = this._config.GetValue<string>(RegistrationCountryKey);
            
            // Returns null when no country is stored. CultureInfo is not persisted; it is taken
            // from the current culture on each read.
            return string.IsNullOrEmpty(countryInfo) ? null : new ApplicationSettings
            {
                CountryId = countryInfo,
                CultureInfo = CultureInfo.CurrentCulture
            };
        }

        public string ReadRegistrationMarker()
        {
            return this._config.GetValue<string>(RegistrationMarkerKey);
        }

        public void StoreApplicationSettings(ApplicationSettings settings)
        {
            ArgumentChecker.ThrowIfNullFast(settings);

            // Writes only when the country differs from the stored one. Changing it also clears
            // the stored project country, so a default chosen for the old country is not kept.
            // Storing the same country again leaves it in place.
            if (this._config.GetValue<string>(RegistrationCountryKey) != settings.CountryId)
            {
                this._config.Set(settings.CountryId, RegistrationCountryKey);
                this._config.Set<object>(null, DefaultProjectCountryKey);
            }
        }

        public void StoreRegistrationMarker(string marker)
        {
            // The marker is stored exactly as given, without transformation.
            this._config.Set(marker, RegistrationMarkerKey);
        }

        public void StoreOfflineRegistrationCode(string code)
        {
            this._config.Set(code, OfflineRegistrationCodeKey);
        }

        public string ReadOfflineRegistrationCode()
        {
            return this._config.GetValue<string>(OfflineRegistrationCodeKey);
        }
    }
}
