// WCF side of the VMS client framework: channels from the application's endpoint configuration,
// credentials on the channel, and the conversions between core and service authentication types.
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.Threading;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using WcfAuthenticationResult = Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService.AuthenticationResult;
using WcfCredentials = Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService.Credentials;

namespace Ixdalin.Vms.Shared.Communication.WcfClient
{
    /// <summary>
    /// Channels of one configured client endpoint (app.config), pointed at a server: "localhost" in the configured
    /// address becomes the server name, and a mapped port (e.g. through an SSH tunnel) replaces the configured one.
    /// </summary>
    public class WcfChannelSource<T> : IChannelSource<T>
    {
        private readonly ChannelFactory<T> channelFactory;
        private readonly EndpointAddress address;
        private readonly TimeSpan openTimeout;

        public WcfChannelSource(string endpointConfigName, string serverName, IReadOnlyDictionary<int, int> portMapping, TimeSpan openTimeout, ICredentialProvider credentialProvider)
        {
            channelFactory = new ChannelFactory<T>(endpointConfigName);
            address = new EndpointAddress(MapAddress(channelFactory.Endpoint.Address.Uri, serverName, portMapping), channelFactory.Endpoint.Address.Identity);
            this.openTimeout = openTimeout;
            var credentials = credentialProvider?.Credentials;
            if (credentials != null && !(credentials is WindowsUserCredentials))
            {
                channelFactory.Credentials.UserName.UserName = credentials.UserName;
                channelFactory.Credentials.UserName.Password = credentials.GetPlainPassword();
            }
        }

        public static Uri MapAddress(Uri configured, string serverName, IReadOnlyDictionary<int, int> portMapping)
        {
            var builder = new UriBuilder(configured);
            if (string.Equals(builder.Host, "localhost", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(serverName))
            {
                builder.Host = serverName;
            }

            if (portMapping != null && portMapping.TryGetValue(builder.Port, out var mappedPort))
            {
                builder.Port = mappedPort;
            }

            return builder.Uri;
        }

        public T CreateChannel()
        {
            var channel = channelFactory.CreateChannel(address);
            var communicationObject = (ICommunicationObject)channel;
            if (openTimeout == TimeSpan.Zero)
            {
                communicationObject.Open();
            }
            else
            {
                communicationObject.Open(openTimeout);
            }

            return channel;
        }
    }

    public static class WcfClientFactory
    {
        public static IClient<T> CreateAuthenticatedWcfClient<T>(ICredentialProvider credentialProvider, string endpointConfigName, string serverName, IReadOnlyDictionary<int, int> portMapping, TimeSpan openTimeout)
        {
            if (credentialProvider == null)
            {
                throw new ArgumentNullException(nameof(credentialProvider));
            }

            return new Client<T>(new WcfChannelSource<T>(endpointConfigName, serverName, portMapping, openTimeout, credentialProvider), true, endpointConfigName + "@" + serverName);
        }

        public static IClient<T> CreateWcfClient<T>(string endpointConfigName, string serverName, IReadOnlyDictionary<int, int> portMapping, TimeSpan openTimeout)
        {
            return new Client<T>(new WcfChannelSource<T>(endpointConfigName, serverName, portMapping, openTimeout, null), false, endpointConfigName + "@" + serverName);
        }
    }

    public static class AuthenticationTypeConverter
    {
        public static WcfCredentials ConvertToWcf(UserCredentials credentials)
        {
            if (credentials == null)
            {
                return null;
            }

            return new WcfCredentials
            {
                UserName = credentials.UserName,
                Password = credentials.GetPlainPassword(),
                Token = (credentials as TokenCredentials)?.Token
            };
        }

        /// <summary>The application type as it travels to the server.</summary>
        public static int Convert(AuthApplicationType authApplicationType)
        {
            return (int)authApplicationType;
        }
    }

    public static class AuthenticationTypesHelper
    {
        public static AuthenticationResult ConvertToCoreAuthenticationResult(this WcfAuthenticationResult result)
        {
            switch (result)
            {
                case WcfAuthenticationResult.Success: return AuthenticationResult.Success;
                case WcfAuthenticationResult.AuthenticationFailed: return AuthenticationResult.AuthenticationFailed;
                case WcfAuthenticationResult.CredentialsInvalid: return AuthenticationResult.CredentialsInvalid;
                case WcfAuthenticationResult.UserLocked: return AuthenticationResult.UserLocked;
                case WcfAuthenticationResult.PasswordExpired: return AuthenticationResult.PasswordExpired;
                case WcfAuthenticationResult.TokenExpired: return AuthenticationResult.TokenExpired;
                case WcfAuthenticationResult.UserDenied: return AuthenticationResult.UserDenied;
                case WcfAuthenticationResult.UserCancelled: return AuthenticationResult.UserCancelled;
                case WcfAuthenticationResult.ConnectionFailed: return AuthenticationResult.ConnectionFailed;
                default: return AuthenticationResult.Unspecified;
            }
        }
    }

    public static class ClientCredentialsHelper
    {
        /// <summary>Parses the name of an enum value (the server writes sign-in results as the fault message).</summary>
        public static bool TryParseEnum<TEnum>(string text, out TEnum value) where TEnum : struct
        {
            value = default(TEnum);
            return !string.IsNullOrWhiteSpace(text)
                   && Enum.TryParse(text.Trim(), false, out value)
                   && Enum.IsDefined(typeof(TEnum), value)
                   && !int.TryParse(text.Trim(), out _);
        }
    }

    /// <summary>
    /// Marks the calls of the current flow as the sign-in of a local client application of the given type.
    /// </summary>
    public sealed class PvcLocalClientLoginScope : IDisposable
    {
        private static readonly AsyncLocal<AuthApplicationType?> CurrentType = new AsyncLocal<AuthApplicationType?>();
        private readonly AuthApplicationType? previous;

        public PvcLocalClientLoginScope(AuthApplicationType applicationType)
        {
            previous = CurrentType.Value;
            CurrentType.Value = applicationType;
        }

        public static AuthApplicationType? Current => CurrentType.Value;

        public void Dispose()
        {
            CurrentType.Value = previous;
        }
    }
}
