/*
 * Calls the authentication service of one central server through the session held by the base
 * class. Every public query runs through TryCallOperation, which returns the service value on
 * success. On a non-critical exception it instead asks the exception handler to turn the error,
 * the session and the parent's credentials into an AuthenticationResult rather than throwing.
 * Callers that pass no out parameter get only the value, which is the type's default when the call
 * failed.
 */
using System;
using System.Security;

using Ixdalin.Utilities;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using IAuthenticationService = Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService.IAuthenticationService;
using log4net;
using AuthenticationResult = Ixdalin.Vms.Core.AuthenticationResult;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public class AuthenticationServiceClient : SingleSiteClient<
        IAuthenticationService,
        IAuthenticationServiceClient>, IAuthenticationServiceClient
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AuthenticationServiceClient));

        private readonly IAuthenticationExceptionHandler authenticationExceptionHandler;

        /// <summary>
        /// Uses a fresh AuthenticationExceptionHandler; the other constructor lets a caller inject
        /// a different one.
        /// </summary>
        public AuthenticationServiceClient(
            Communication.ICentralServerProxyInfo parent,
            global::Ixdalin.Vms.Shared.Communication.Client.IClient<IAuthenticationService> client)
            : this(parent, client, new AuthenticationExceptionHandler())
        {
        }

        public AuthenticationServiceClient(
            Communication.ICentralServerProxyInfo parent,
            global::Ixdalin.Vms.Shared.Communication.Client.IClient<IAuthenticationService> client,
            IAuthenticationExceptionHandler authenticationExceptionHandler)
            : base(parent, client)
        {
            this.authenticationExceptionHandler = authenticationExceptionHandler;
        }

        public Version GetVersion()
        {
            Version version;
            // A failed call yields null rather than an exception, so null means the version could
            // not be read.
            return TryCallOperation(Client.Session, proxy => proxy.GetVersion(), out version) ? version : null;
        }
        
        public AuthenticationGroup GetAuthenticatedSessionGroup()
        {
            AuthenticationResult authenticationResult;
            return GetAuthenticatedSessionGroup(out authenticationResult);
        }
        public AuthenticationGroup GetAuthenticatedSessionGroup(out AuthenticationResult authenticationResult)
        {
            AuthenticationGroup result;
            TryCallOperation(Client.Session, proxy => proxy.GetAuthenticatedSessionGroup(), out result, out authenticationResult);
            return result;
        }

        public AuthenticatedSessionInfo GetAuthenticatedSessionInfo()
        {
            AuthenticationResult authenticationResult;
            return GetAuthenticatedSessionInfo(out authenticationResult);
        }
        public AuthenticatedSessionInfo GetAuthenticatedSessionInfo(out AuthenticationResult authenticationResult)
        {
            AuthenticatedSessionInfo result;
            TryCallOperation(Client.Session, proxy => proxy.GetAuthenticatedSessionInfo(), out result, out authenticationResult);
            return result;
        }

        /// <summary>
        /// Overload for callers that only need to know whether the call succeeded; the mapped
        /// authentication result is discarded.
        /// </summary>
        private bool TryCallOperation<TResult>(
            global::Ixdalin.Vms.Shared.Communication.Client.ISession<IAuthenticationService> session,
            Func<IAuthenticationService, TResult> operation,
            out TResult result)
        {
            AuthenticationResult authenticationResult;
            return TryCallOperation(session, operation, out result, out authenticationResult);
        }

        private bool TryCallOperation<TResult>(
            global::Ixdalin.Vms.Shared.Communication.Client.ISession<IAuthenticationService> session,
            Func<IAuthenticationService, TResult> operation,
            out TResult result,
            out AuthenticationResult authenticationResult)
        {
            // The out value must be set before the try, because the catch path returns without
            // assigning it.
            result = default;
            try
            {
                result = session.CallOperation(operation);
                // Success is reported only when CallOperation returned without throwing.
                authenticationResult = AuthenticationResult.Success;
                return true;
            }
            catch (System.Exception e) when (!e.IsCritical())
            {
                // Exceptions for which IsCritical is true are not caught by the filter above and
                // reach the caller. All others are mapped here, and the method name is passed
                // along for the handler's logging.
                authenticationResult = authenticationExceptionHandler
                .GetAuthenticationResult<IAuthenticationService>(e, session, Parent.Credentials, Logger, nameof(TryCallOperation));
            }
            return false;
        }
    }
}
