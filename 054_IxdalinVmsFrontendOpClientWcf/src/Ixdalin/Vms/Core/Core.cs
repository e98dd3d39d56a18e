// Core VMS client types: sign-in results, user credentials and their provider, password-change results.
using System;
using System.Net;
using System.Security;

namespace Ixdalin.Vms.Core
{
    public enum AuthenticationResult
    {
        Unspecified = 0,
        Success,
        AuthenticationFailed,
        CredentialsInvalid,
        UserLocked,
        PasswordExpired,
        TokenExpired,
        UserDenied,
        UserCancelled,
        ConnectionFailed,
        ConnectionFailure
    }

    public enum ChangePasswordResult
    {
        UnknownError,
        Success,
        UserNotFound,
        InvalidPassword,
        ExpiredPassword,
        PasswordTooLong,
        LastPassword,
        OtherError,
        PasswordTooShort,
        PasswordLocked,
        PasswordRecentlyUsed,
        PasswordTooSimple
    }

    public class UserCredentials
    {
        public UserCredentials(string userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }

        public SecureString Password { get; }

        /// <summary>Credentials of a remote (enterprise) user group account.</summary>
        public bool IsRemoteGroupAccount { get; set; }

        public string GetPlainPassword()
        {
            return Password == null ? null : new NetworkCredential(string.Empty, Password).Password;
        }
    }

    public class WindowsUserCredentials : UserCredentials
    {
        public WindowsUserCredentials(string userName)
            : base(userName, null)
        {
        }
    }

    public class TokenCredentials : UserCredentials
    {
        public TokenCredentials(string userName, string token)
            : base(userName, null)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public interface ICredentialProvider
    {
        UserCredentials Credentials { get; }

        bool HasInvalidUserCredentials { get; set; }
    }

    public static class UserCredentialsExtensions
    {
        public static bool AreRemoteCredentials(this UserCredentials credentials)
        {
            return credentials != null && credentials.IsRemoteGroupAccount;
        }
    }

    /// <summary>Sends commands to a video matrix (e.g. an Allegiant switch) through one of its cameras.</summary>
    public interface IMatrixCommandExecutor
    {
        void SendCommand(Cctv.DeviceApi.DeviceData.ICameraDeviceData camera, string command);
    }
}
