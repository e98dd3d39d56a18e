// Server-information, system-settings, version-information, user-preference and config-activation
// service contracts of the VMS server, with the operations the operator client uses.
using System;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Shared.WebServices.Contracts.ServerInformation
{
    [DataContract]
    public class WcfTimeZoneInfo
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string StandardName { get; set; }
        [DataMember] public string DaylightName { get; set; }
        [DataMember] public TimeSpan UtcOffset { get; set; }
        [DataMember] public TimeSpan BaseUtcOffset { get; set; }
        [DataMember] public bool SupportsDaylightSavingTime { get; set; }
    }

    [DataContract]
    public class NetworkAdapterInfo
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string IpAddress { get; set; }
        [DataMember] public string SubnetMask { get; set; }
    }

    [ServiceContract]
    public interface IServerInformationService : IVersion
    {
        [OperationContract]
        Guid GetServerId();

        [OperationContract]
        string GetSerializedTimeZoneInfo();

        [OperationContract]
        [MinVersion("6.5")]
        string GetSoftwareVersion();

        [OperationContract]
        string GetProductName();

        [OperationContract]
        NetworkAdapterInfo GetVideoNetworkAdapterInfo();

        [OperationContract]
        IPAddress[] GetIpsForInterfaceName(string interfaceName);
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.SystemSettings
{
    [DataContract]
    public enum SystemSettingsAccessLevel
    {
        [EnumMember] None = 0,
        [EnumMember] Read = 1,
        [EnumMember] Write = 2
    }

    [DataContract]
    public class NetworkAdapterConfigurationData
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public bool UseDhcp { get; set; }
        [DataMember] public string IpAddress { get; set; }
        [DataMember] public string SubnetMask { get; set; }
        [DataMember] public string DefaultGateway { get; set; }
        [DataMember] public string[] DnsServers { get; set; }
    }

    [ServiceContract]
    public interface ISystemSettingsService
    {
        [OperationContract] SystemSettingsAccessLevel GetAccessLevel();
        [OperationContract] DateTime GetSystemTimeUtc();
        [OperationContract] void SetSystemTimeUtc(DateTime systemTimeUtc);
        [OperationContract] string[] GetSerializedSystemTimeZones();
        [OperationContract] string GetSerializedCurrentSystemTimeZone();
        [OperationContract] void SetSystemTimeZone(string timeZoneId, bool disableDaylightSavingTimeAdjustments);
        [OperationContract] string[] GetTimeServers();
        [OperationContract] void SetTimeServers(string[] timeServers);
        [OperationContract] void SynchronizeSystemTimeWithTimeServers();
        [OperationContract] string GetComputerName();
        [OperationContract] void SetComputerName(string name);
        [OperationContract] NetworkAdapterConfigurationData[] GetNetworkAdapterConfigurations();
        [OperationContract] void SetNetworkAdapterConfiguration(string adapterName, NetworkAdapterConfigurationData newConfiguration);
        [OperationContract] void Reboot();
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.VersionInformation
{
    [DataContract]
    public class ServiceDescription
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public Version Version { get; set; }
    }

    [ServiceContract]
    public interface IVersionInformationService
    {
        [OperationContract]
        Version GetServerVersion();

        [OperationContract]
        ServiceDescription[] GetAvailableServices();
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.UserPreferences
{
    [DataContract]
    public class UserPreferenceFault
    {
        [DataMember] public string Message { get; set; }
    }

    [ServiceContract]
    public interface IUserPreferenceService : IVersion
    {
        /// <summary>The preferences of the signed-in user (authenticated connections).</summary>
        [OperationContract, FaultContract(typeof(UserPreferenceFault))]
        byte[] GetUserPreferences();

        [OperationContract, FaultContract(typeof(UserPreferenceFault))]
        void SetUserPreferences(byte[] data);

        /// <summary>The preferences file of a user by its id (connections without authentication).</summary>
        [OperationContract, FaultContract(typeof(UserPreferenceFault))]
        byte[] GetFile(string fileName);

        [OperationContract, FaultContract(typeof(UserPreferenceFault))]
        void SetFile(string fileName, byte[] data);
    }

}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.ConfigActivationService
{
    [DataContract]
    public enum ConfigSyncRequired
    {
        [EnumMember] No = 0,
        [EnumMember] YesNotConfirmed = 1,
        [EnumMember] YesTimedOut = 2
    }

    [DataContract]
    public class ConfigSyncResult
    {
        [DataMember] public ConfigSyncRequired ConfigSyncRequired { get; set; }
        [DataMember] public Guid ConfigId { get; set; }
        [DataMember] public Version ServerVersion { get; set; }
    }

    [ServiceContract]
    public interface IConfigActivationService
    {
        [OperationContract]
        ConfigSyncResult IsConfigSyncRequired(Guid clientConfigId);
    }

}

namespace Ixdalin.Vms.Shared.WebServices.ClientContracts
{
    using Ixdalin.Vms.Shared.WebServices.Contracts.UserPreferences;

    [ServiceContract]
    public interface IUserPreferenceServiceAsync : IUserPreferenceService
    {
    }
}

namespace Ixdalin.Vms.Shared.WebServices.ClientContracts
{
    using Ixdalin.Vms.Shared.WebServices.Contracts.ConfigActivationService;

    [ServiceContract(Name = "IConfigActivationService")]
    public interface IConfigActivationServiceAsync
    {
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IConfigActivationService/IsConfigSyncRequired",
            ReplyAction = "http://tempuri.org/IConfigActivationService/IsConfigSyncRequiredResponse")]
        IAsyncResult BeginIsConfigSyncRequired(Guid clientConfigId, AsyncCallback callback, object state);

        ConfigSyncResult EndIsConfigSyncRequired(IAsyncResult result);
    }
}
