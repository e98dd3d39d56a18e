/*
 * Declares client calls that read and change a machine's system settings: clock, time zone, time
 * servers, computer name, network adapters and reboot.
 */
using System;
using Ixdalin.Vms.Shared.WebServices.Contracts.SystemSettings;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// WCF Client proxy to the <see cref="ISystemSettings" /> service.
    /// </summary>
    public interface ISystemSettingsClient
    {
        /// <summary>
        /// Takes the access level the caller needs and reports with a bool whether it is held.
        /// </summary>
        bool HasAccessLevel(SystemSettingsAccessLevel requiredAccessLevel);

        DateTime GetSystemTimeUtc();

        void SetSystemTimeUtc(DateTime dt);

        TimeZoneInfo GetCurrentSystemTimeZone();

        TimeZoneInfo[] GetSystemTimeZones();

        /// <summary>
        /// The time zone is chosen by its identifier string, with a flag that turns off daylight
        /// saving adjustments.
        /// </summary>
        void SetSystemTimeZone(string timeZoneId, bool disableDaylightSavingTimeAdjustments);

        string[] GetTimeServers();

        void SetTimeServers(string[] timeServers);

        void SynchronizeSystemTimeWithTimeServers();

        string GetComputerName();

        void SetComputerName(string name);

        NetworkAdapterConfigurationData[] GetNetworkAdapterConfigurations();

        void SetNetworkAdapterConfiguration(string adapterName, NetworkAdapterConfigurationData newConfiguration);

        void Reboot();
    }
}
