// Data-access service contract of the VMS server, with the operations and data members the operator client uses.
using System;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess
{
    [DataContract]
    [KnownType(typeof(AuthenticationGroupEntity))]
    public class Entity
    {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public int EntityType { get; set; }
        [DataMember] public int LogicalNumber { get; set; }
    }

    [DataContract]
    public class AuthenticationGroupEntity : Entity
    {
        [DataMember] public bool IsAdminGroup { get; set; }
    }

    [DataContract]
    public class DeviceTypeInfo
    {
        [DataMember] public string DeviceTypeId { get; set; }
        [DataMember] public string DisplayName { get; set; }
    }

    [DataContract]
    public class SessionNotification
    {
        [DataMember] public string NotificationType { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public DateTime TimeUtc { get; set; }
    }

    [DataContract]
    public class ApplicationInfo
    {
        [DataMember] public string ModuleName { get; set; }
        [DataMember] public string OriginalFileName { get; set; }
        [DataMember] public string FileVersion { get; set; }
        [DataMember] public string FileDescription { get; set; }
        [DataMember] public string ProductName { get; set; }
        [DataMember] public string ProductVersion { get; set; }
        [DataMember] public string CompanyName { get; set; }
    }

    [DataContract]
    public class AssemblyInfo
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public Version Version { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string ProductName { get; set; }
        [DataMember] public string CompanyName { get; set; }
        [DataMember] public string FileVersion { get; set; }
        [DataMember] public string InformationalVersion { get; set; }
    }

    [DataContract]
    public class ClientInfo
    {
        [DataMember] public string ComputerName { get; set; }
        [DataMember] public string DnsHostName { get; set; }
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string[] LocalNetworkAddressStrings { get; set; }
        [DataMember] public bool IsSshConnection { get; set; }
        [DataMember] public string TimeZoneId { get; set; }
        [DataMember] public string CultureName { get; set; }
        [DataMember] public ApplicationInfo ApplicationInfo { get; set; }
        [DataMember] public AssemblyInfo AssemblyInfo { get; set; }

        /// <summary>IP addresses travel as strings.</summary>
        public IPAddress[] LocalNetworkAddresses
        {
            get { return LocalNetworkAddressStrings == null ? null : Array.ConvertAll(LocalNetworkAddressStrings, IPAddress.Parse); }
            set { LocalNetworkAddressStrings = value == null ? null : Array.ConvertAll(value, a => a.ToString()); }
        }
    }

    [DataContract]
    public class ValidationResult
    {
        [DataMember] public AuthenticationResult Result { get; set; }
        [DataMember] public Guid GroupId { get; set; }
        [DataMember] public Guid PermissionGroupId { get; set; }
    }

    [ServiceContract]
    public interface IDataAccessService : IVersion
    {
        [OperationContract]
        AuthenticatedSessionInfo GetAuthenticatedSessionInfo();

        [OperationContract]
        AuthenticationGroupEntity GetLoggedInUsersGroup();

        [OperationContract]
        [MinVersion("6.0")]
        void SendClientInfo(ClientInfo clientInfo);

        [OperationContract]
        [MinVersion("7.0")]
        SessionNotification[] GetSessionNotifications();

        [OperationContract]
        ValidationResult ValidateCredentials(Credentials credentials, int applicationType, int flags);

        [OperationContract]
        [MinVersion("5.5")]
        DeviceTypeInfo[] GetDeviceTypeInfos(string[] deviceTypeIds);

        [OperationContract]
        DeviceTypeInfo GetDeviceTypeInfoByDeviceId(Guid objectId);

        [OperationContract]
        Entity[] GetEntitiesByLogicalNumbers(int[] logicalNumbers, int entityType);

        [OperationContract]
        Entity[] GetEntitiesByIds(Guid[] entityIds);

        [OperationContract]
        Guid[] GetIdsOfAssociatedLogicalTreeItems(Guid entityId);

        [OperationContract]
        bool IsFeatureLicensed(string featureName);

        [OperationContract]
        [MinVersion("7.5")]
        CredentialHolderResult[] GetCredentialHolders(CredentialHolderQueryParameters[] queryParameters);
    }

}

namespace Ixdalin.Vms.Shared.WebServices.ClientContracts
{
    using Ixdalin.Vms.Shared.WebServices.Contracts;
    using Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;
    using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

    internal static class DataAccessActions
    {
        public const string Ns = "http://tempuri.org/IDataAccessService/";
    }

    /// <summary>
    /// The same contract with the task-based forms the client awaits (same operations on the wire).
    /// </summary>
    [ServiceContract]
    public interface IDataAccessServiceAsync : IDataAccessService
    {
        [OperationContract(Action = "http://tempuri.org/IVersion/GetVersion", ReplyAction = "http://tempuri.org/IVersion/GetVersionResponse")]
        Task<Version> GetVersionAsync();

        [OperationContract(Action = DataAccessActions.Ns + "GetAuthenticatedSessionInfo", ReplyAction = DataAccessActions.Ns + "GetAuthenticatedSessionInfoResponse")]
        Task<AuthenticatedSessionInfo> GetAuthenticatedSessionInfoAsync();

        [OperationContract(Action = DataAccessActions.Ns + "SendClientInfo", ReplyAction = DataAccessActions.Ns + "SendClientInfoResponse")]
        Task SendClientInfoAsync(ClientInfo clientInfo);

        [OperationContract(Action = DataAccessActions.Ns + "GetSessionNotifications", ReplyAction = DataAccessActions.Ns + "GetSessionNotificationsResponse")]
        Task<SessionNotification[]> GetSessionNotificationsAsync();

        [OperationContract(Action = DataAccessActions.Ns + "GetCredentialHolders", ReplyAction = DataAccessActions.Ns + "GetCredentialHoldersResponse")]
        Task<CredentialHolderResult[]> GetCredentialHoldersAsync(CredentialHolderQueryParameters[] queryParameters);
    }
}
