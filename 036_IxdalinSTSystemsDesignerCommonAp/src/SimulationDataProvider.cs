/*
 * Simulates the registration host, application data, installation date and cryptography from the
 * SimulationData configuration entry. Stored values are kept only in fields of this object.
 * Encryption and decryption return their input, so the registration marker is plain JSON. The
 * module registers one instance for all four roles, so this state is shared across them.
 */
using System;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Newtonsoft.Json;
using IConfiguration = Ixdalin.ST.SystemsDesigner.Foundation.IConfiguration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class SimulationDataProvider : IRegistrationServiceHost, IApplicationDataProvider, 
        IInstallationSignatureProvider, ICryptographyProvider
    {
        private readonly SimulationData _data;
        private string _marker;

        private ApplicationSettings _settings;
        private string _offlineRegistrationCode;

        public SimulationDataProvider(IConfiguration config, ISystemInformationProvider compIdProvider)
        {
            this._data = config.Get<SimulationData>("SimulationData");
            // Falls back to the same identifier the configuration-backed host uses when no AppId
            // is configured.
            this.ApplicationID = this._data.AppId ?? "SSD";
            this.InstallationDate = this._data.InstallDate;
            this._offlineRegistrationCode = this._data.OfflineRegistrationCode;

            // A marker is built only when a connection date was configured and the status is
            // known; an unset DateTime equals MinValue. Otherwise ReadRegistrationMarker returns
            // null until a marker is stored.
            if (this._data.ConnectionDate > DateTime.MinValue && this._data.RegistrationStatus != RegistrationStatus.UnknownStatus)
            {
                var marker = new RegistrationMarker
                {
                    ConnectionDate = this._data.ConnectionDate,
                    Status = this._data.RegistrationStatus
                };

                this._marker = this.Encrypt(JsonConvert.SerializeObject(marker), compIdProvider.ComputerSignature);
            }
        }

        public string ApplicationID { get; }

        public string ApplicationVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public DateTime InstallationDate { get; }

        public string ReadBaseUrl()
        {
            return string.Empty;
        }

        public ApplicationSettings ReadApplicationSettings()
        {
            // Returns null until StoreApplicationSettings is called. Unlike the
            // configuration-backed host, these settings are not written to configuration.
            return this._settings;
        }

        public string ReadRegistrationMarker()
        {
            return this._marker;
        }

        public void StoreApplicationSettings(ApplicationSettings settings)
        {
            this._settings = settings;
        }

        public void StoreRegistrationMarker(string marker)
        {
            this._marker = marker;
        }

        public string Encrypt(string data, string password)
        {
            return data;
        }

        public string Decrypt(string data, string password)
        {
            return data;
        }

        public void StoreOfflineRegistrationCode(string code)
        {
            this._offlineRegistrationCode = code;
        }

        public string ReadOfflineRegistrationCode()
        {
            return this._offlineRegistrationCode;
        }
    }
}
