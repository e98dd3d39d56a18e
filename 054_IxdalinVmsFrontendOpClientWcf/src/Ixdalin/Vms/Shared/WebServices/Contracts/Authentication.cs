// Authentication, change-password and token service contracts of the VMS server.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService
{
    /// <summary>
    /// Result codes of a sign-in as the server reports them (also as the message text of a security fault).
    /// </summary>
    [DataContract]
    public enum AuthenticationResult
    {
        [EnumMember] Unspecified = 0,
        [EnumMember] Success = 1,
        [EnumMember] AuthenticationFailed = 2,
        [EnumMember] CredentialsInvalid = 3,
        [EnumMember] UserLocked = 4,
        [EnumMember] PasswordExpired = 5,
        [EnumMember] TokenExpired = 6,
        [EnumMember] UserDenied = 7,
        [EnumMember] UserCancelled = 8,
        [EnumMember] ConnectionFailed = 9
    }

    [DataContract]
    [KnownType(typeof(RemoteUserGroupCredentials))]
    public class Credentials
    {
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string Token { get; set; }
    }

    [DataContract]
    public class RemoteUserGroupCredentials : Credentials
    {
        [DataMember] public string RemoteGroupName { get; set; }
    }

    [ServiceContract]
    public interface IAuthenticationService : IVersion
    {
        [OperationContract]
        AuthenticationGroup GetAuthenticatedSessionGroup();

        [OperationContract]
        AuthenticatedSessionInfo GetAuthenticatedSessionInfo();
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.ChangePasswordService
{
    [ServiceContract]
    public interface IChangePasswordService : IVersion
    {
        /// <summary>Returns 0 on success, else the server's error code.</summary>
        [OperationContract]
        [MinVersion("7.0")]
        int ValidateAndChangePasswordOfUser(AuthApplicationType applicationType, string userName, string oldPassword, string newPassword);
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationTokenService
{
    [ServiceContract]
    public interface IAuthenticationTokenService
    {
        [OperationContract]
        Task<string> GetAccessTokenForManagementServerAsync(Guid managementServerId);
    }
}
