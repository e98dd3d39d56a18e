/*
 * Queries a central server's version-information service for its version and for the list of
 * services it offers. Instance methods use the client's current session; the static overloads take
 * a session or client directly and return null when it is null. Non-critical failures are logged
 * and turned into a null result, so callers must treat null as unknown. Only exceptions that
 * ExceptionHandler.IsCritical flags are rethrown. GetAvailableServices runs through a retry
 * executer, and GetServerVersion does not.
 */
#region Using Directives

using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Security;

using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts.VersionInformation;

using log4net;

#endregion

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public class VersionInformationServiceClient : SingleSiteClient<Vms.Shared.WebServices.Contracts.VersionInformation.IVersionInformationService, IVersionInformationClient>, IVersionInformationClient
    {
        #region Member variables

        private static readonly ILog Logger = LogManager.GetLogger(typeof(VersionInformationServiceClient));
        /// <summary>
        /// Used only by the instance GetAvailableServices. It is built with 2 and
        /// CommunicationException, while the static overload uses a default RetryExecuter.
        /// </summary>
        private readonly ICallExecuter retryExecuter;

        #endregion

        #region Constructor

        public VersionInformationServiceClient(ICentralServerProxyInfo parent, IClient<Vms.Shared.WebServices.Contracts.VersionInformation.IVersionInformationService> client)
            : base(parent, client)
        {
            retryExecuter = new RetryExecuter(2, typeof(CommunicationException));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the same result as GetServerVersion; both read Client.Session at call time.
        /// </summary>
        public Version GetVersion()
        {
            return GetServerVersion();
        }

        public Version GetServerVersion()
        {
            return GetServerVersion(Client.Session);
        }

        public void InvalidateUnderlyingSession()
        {
            // Later calls read Client.Session again, so they use whatever session the client
            // provides after this request.
            Client.RequestNewSession();
        }

        public static Version GetServerVersion(ISession<Vms.Shared.WebServices.Contracts.VersionInformation.IVersionInformationService> session)
        {
            if (session == null)
            {
                return null;
            }

            // Stays null if any handled exception occurs.
            Version serverVersion = null;
            try
            {
                serverVersion = session.CallOperation(
                    proxy => proxy.GetServerVersion());
            }
            catch (TargetInvocationException ex)
            {
                TraceTargetInvocationException(ex, session.LogId);
            }
            catch (TimeoutException ex)
            {
                Logger.Info($"[{session.LogId}] The service operation timed out.", ex);
            }
            catch (MessageSecurityException ex)
            {
                // MessageSecurityException derives from CommunicationException, so this branch
                // must come before the general one. Only the inner message is logged.
                var message =
                    $"[{session.LogId}] Call failed with MessageSecurityException. InnerException.Message: {ex.InnerException?.Message}";
                Logger.Info(message);
            }
            catch (EndpointNotFoundException ex)
            {
                // Caught ahead of its base type CommunicationException, so an unreachable endpoint
                // gets a short info line, with full details only at debug level.
                Logger.Info($"[{session.LogId}] Call failed because endpoint was not found: {ex.Message}");
                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat("Exception Details:\n{0}", ex);
                }
            }
            catch (CommunicationException ex)
            {
                Logger.Info($"[{session.LogId}] Call failed with CommunicationException.", ex);
            }
            catch (Exception ex)
            {
                // The warning is logged before the critical check, so even rethrown critical
                // exceptions leave a trace.
                Logger.Warn($"[{session.LogId}] Call failed with an exception.", ex);
                if (ExceptionHandler.IsCritical(ex))
                {
                    throw;
                }
            }

            return serverVersion;
        }

        public ServiceDescription[] GetAvailableServices()
        {
            return GetAvailableServicesImpl(retryExecuter, Client);
        }

        public static ServiceDescription[] GetAvailableServices(IClient<Vms.Shared.WebServices.Contracts.VersionInformation.IVersionInformationService> client)
        {
            if (client == null)
            {
                return null;
            }

            // A static method has no instance executer, so each call builds a fresh default one.
            return GetAvailableServicesImpl(new RetryExecuter(), client);
        }

        private static ServiceDescription[] GetAvailableServicesImpl(ICallExecuter callExecuter, IClient<Vms.Shared.WebServices.Contracts.VersionInformation.IVersionInformationService> client)
        {
            ServiceDescription[] availableServices = null;

            try
            {
                // The executer runs the whole lambda, so client.Session is read again each time
                // the lambda is invoked.
                availableServices = callExecuter.Execute(
                    () => client.Session.CallOperation(proxy => proxy.GetAvailableServices()));
            }
            catch (TargetInvocationException ex)
            {
                TraceTargetInvocationException(ex, client.Session.LogId);
            }
            catch (TimeoutException ex)
            {
                Logger.Info($"[{ client.Session.LogId}] The service operation timed out.", ex);
            }
            catch (MessageSecurityException ex)
            {
                var message =
                    $"[{client.Session.LogId}] Call failed with MessageSecurityException. " +
                    $"InnerException.Message: {ex.InnerException?.Message}";

                Logger.Info(message);
            }
            catch (CommunicationException ex)
            {
                // This method has no separate EndpointNotFoundException branch, so unreachable
                // endpoints are logged here.
                Logger.Info($"[{client.Session.LogId}] Call failed with CommunicationException.", ex);
            }
            catch (Exception ex)
            {
                Logger.Warn($"[{client.Session.LogId}] Call failed with an exception.", ex);
                if (ExceptionHandler.IsCritical(ex))
                {
                    throw;
                }
            }

            return availableServices;
        }

        private static void TraceTargetInvocationException(TargetInvocationException ex, string logId)
        {
            // A timeout wrapped in a TargetInvocationException logs only the inner message; any
            // other cause logs the full exception.
            if (ex.InnerException is TimeoutException)
            {
                Logger.Warn($"[{logId}] Call failed with TargetInvocationException due to a TimeoutException. Message: {ex.InnerException.Message}");
            }
            else
            {
                Logger.Warn($"[{logId}] Call failed with TargetInvocationException.", ex);
            }
        }

        #endregion
    }
}
