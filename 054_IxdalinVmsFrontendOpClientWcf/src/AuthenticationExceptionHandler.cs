/*
 * Turns an exception from a WCF client call into an AuthenticationResult and traces it.
 * GetAuthenticationResult tests the exception type in a fixed order, most specific first, and some
 * branches read the result code from an exception message through TryGetAuthenticationResult.
 * Repeated info and warning traces go through Trace, which rate-limits them with a per-instance
 * TraceAccumulator keyed by caller type, caller name and trace id. ClearTraceAccumulation resets
 * that shared state. Cases that set no result return the enum's default (zero) value.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Utilities;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.Communication.WcfClient;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using log4net;
using WcfAuthenticationResult = Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService.AuthenticationResult;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Handles client exceptions.
    /// </summary>
    public class AuthenticationExceptionHandler : IAuthenticationExceptionHandler
    {
        /// <summary>
        /// Owned by this handler instance, so trace rate-limiting is counted per handler, not
        /// across handlers.
        /// </summary>
        private readonly TraceAccumulator traceAccumulator = new TraceAccumulator();
        /// <summary>
        /// Despite the name this is a TimeSpan of five minutes; Trace passes it to the accumulator
        /// as the allowed repeat rate for each trace id.
        /// </summary>
        private static readonly TimeSpan TraceAccumulatingTimeoutMinutes = TimeSpan.FromMinutes(value: 5);

        /// <summary>
        /// Gets an AuthenticationResult according to the given exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="session">The session.</param>
        /// <param name="credentials">The credentials.</param>
        /// <param name="logger">The logger to output traces.</param>
        /// <param name="callerName">The method that was called when the exception occurred.</param>
        /// <typeparam name="T">The service interface of the client.</typeparam>
        public AuthenticationResult GetAuthenticationResult<T>(Exception exception, ISession<T> session, UserCredentials credentials, ILog logger, [CallerMemberName]string callerName = "")
        {
            // Each argument is checked before any branch runs, because the branches below
            // dereference logger, session and credentials.
            ArgumentGuard.VerifyNullObject(exception, nameof(exception));
            ArgumentGuard.VerifyNullObject(session, nameof(session));
            ArgumentGuard.VerifyNullObject(credentials, nameof(credentials));
            ArgumentGuard.VerifyNullObject(logger, nameof(logger));

            // Branches that assign nothing return this default. That happens for
            // ClientDisabledException, for a MessageSecurityException without an inner exception,
            // and for exceptions that IsCritical flags.
            var authenticationResult = default(AuthenticationResult);

            // Every type test runs in order and the first match wins. MessageSecurityException,
            // SecurityNegotiationException and SecurityAccessDeniedException derive from
            // CommunicationException, so they must be tested before it. InvalidCredentialException
            // derives from AuthenticationException, so it must be tested before that one.
            // Reordering would send them down the generic branches.
            var exceptionAsTargetInvocationException = exception as TargetInvocationException;
            if (exceptionAsTargetInvocationException != null)
            {
                authenticationResult = AuthenticationResult.ConnectionFailed;
                // The caller's type T and member name label the trace, so the same failure from
                // different callers is counted separately.
                TraceTargetInvocationException(exceptionAsTargetInvocationException, logger, typeof(T), callerName);
            }
            else
            {
                var exceptionAsTimeOutException = exception as TimeoutException;
                if (exceptionAsTimeOutException != null)
                {
                    authenticationResult = AuthenticationResult.ConnectionFailed;
                    // Timeouts are expected often and are only written at debug level, not through
                    // the rate-limited trace.
                    if (logger.IsDebugEnabled)
                    {
                        logger.DebugFormat("Call failed with TimeOutException. Message: {0}", exceptionAsTimeOutException.Message);
                    }
                }
                else
                {
                    var exceptionAsMessageSecurityException = exception as MessageSecurityException;
                    if (exceptionAsMessageSecurityException != null)
                    {
                        var exceptionInnerException = exceptionAsMessageSecurityException.InnerException;
                        // Without an inner exception nothing is traced and the default result is
                        // returned.
                        if (exceptionInnerException != null)
                        {
                            var exceptionMsg = "Call failed with MessageSecurityException. InnerException: Type: " +
                                               exceptionInnerException.GetType().Name + " - Message: " + exceptionInnerException.Message;
                            TraceInfo(traceId: "MessageSecurityException", message: exceptionMsg, callerType: typeof(T), logger: logger, callerName: callerName);

                            //ClientCredentialsHelper which is generating the AuthenticationCodes, unfortunately writes them only to inner exception.
                            //Writing also the outer exception in Frontend would be a bit too redundant; thus we get the info from the inner exception here.
                            TryGetAuthenticationResult(exceptionInnerException.Message, out authenticationResult);
                        }
                    }
                    else
                    {
                        var exceptionAsSecurityNegotiationException = exception as SecurityNegotiationException;
                        if (exceptionAsSecurityNegotiationException != null)
                        {
                            // Both credential kinds map to CredentialsInvalid. Only the warning
                            // text differs: for Windows credentials it points at a domain mismatch
                            // between client and server.
                            if (credentials is WindowsUserCredentials)
                            {
                                authenticationResult = AuthenticationResult.CredentialsInvalid;
                                TraceWarning(traceId: "SecurityNegotiationException", message: "Authentication failed with SecurityNegotiationException. Windows "
                                                         + "authentication was refused at server side. Please check whether the server is in the same domain as the client. ",
                                                         logger: logger, callerType: typeof(T), callerName: callerName, ex: exceptionAsSecurityNegotiationException);
                            }
                            else
                            {
                                authenticationResult = AuthenticationResult.CredentialsInvalid;
                                TraceWarning(traceId: "SecurityNegotiationException", message: "Call failed with InvalidCredentialException", logger: logger,
                                             callerType: typeof(T), callerName: callerName, ex: exceptionAsSecurityNegotiationException);
                            }
                        }
                        else
                        {
                            var exceptionAsSecurityAccessDeniedException = exception as SecurityAccessDeniedException;
                            if (exceptionAsSecurityAccessDeniedException != null)
                            {
                                authenticationResult = AuthenticationResult.CredentialsInvalid;
                                // Access denied is the only case that also tears down the
                                // session's channel; the call is asynchronous, so this method does
                                // not wait for it.
                                session.CloseOrAbortChannelAsynchronously();
                                if (logger.IsDebugEnabled)
                                {
                                    logger.DebugFormat("Call failed with SecurityAccessDeniedException. Message: {0}", exceptionAsSecurityAccessDeniedException.Message);
                                }
                            }
                            else
                            {
                                var exceptionAsCommunicationException = exception as CommunicationException;
                                if (exceptionAsCommunicationException != null)
                                {
                                    //ClientCredentialsHelper which is generating the AuthenticationCodes, unfortunately writes them only to inner exception.
                                    //Writing also the outer exception in Frontend would be a bit too redundant; thus we get the info from the inner exception here.
                                    if (!TryGetAuthenticationResult(exceptionAsCommunicationException.Message, out authenticationResult))
                                    {
                                        authenticationResult = AuthenticationResult.ConnectionFailed;

                                        if (logger.IsDebugEnabled)
                                        {
                                            logger.DebugFormat("Call failed with CommunicationException. Message: {0}", exceptionAsCommunicationException.Message);
                                        }
                                    }
                                }
                                else
                                {
                                    if (exception is ClientDisabledException)
                                    {
                                        // The result is left at the default value; this is logged
                                        // at debug level only, with no rate-limited trace.
                                        logger.Debug("Operation was called while the client was disabled.");
                                    }
                                    else
                                    {
                                        if (exception is InvalidCredentialException)
                                        {
                                            authenticationResult = AuthenticationResult.CredentialsInvalid;
                                            TraceInfo(traceId: "InvalidCredentialException", message: "Call failed with InvalidCredentialException", callerType: typeof(T),
                                                      logger: logger, callerName: callerName);
                                        }
                                        else
                                        {
                                            // AuthenticationException - will be thrown by authenticate (no active mode) on MULTISITE requests.
                                            var exceptionAsAuthenticationException = exception as AuthenticationException;
                                            if (exceptionAsAuthenticationException != null)
                                            {
                                                // An AuthenticationException wrapping a
                                                // MessageSecurityException is handled like the
                                                // direct MessageSecurityException case. The
                                                // null-conditional accesses are needed because the
                                                // inner exception may be missing here, and a null
                                                // message then parses to Unspecified.
                                                var innerMessageSecurityException = exceptionAsAuthenticationException.InnerException as MessageSecurityException;
                                                if (innerMessageSecurityException != null)
                                                {
                                                    var exceptionInnerException = innerMessageSecurityException.InnerException;

                                                    var exceptionMsg = "Call failed with MessageSecurityException. InnerException: Type: " + exceptionInnerException?.GetType().Name +
                                                                       " - Message: " + exceptionInnerException?.Message;
                                                    TraceInfo(traceId: "MessageSecurityException", message: exceptionMsg, callerType: typeof(T), logger: logger,
                                                              callerName: callerName);

                                                    //ClientCredentialsHelper which is generating the AuthenticationCodes, unfortunately writes them only to inner exception.
                                                    //Writing also the outer exception in Frontend would be a bit too redundant; thus we get the info from the inner exception here.
                                                    TryGetAuthenticationResult(exceptionInnerException?.Message, out authenticationResult);
                                                }
                                                else
                                                {
                                                    // Any other AuthenticationException: both outer and
                                                    // inner details are traced, and the result is
                                                    // Unspecified without any parsing.
                                                    var exceptionInnerException = exceptionAsAuthenticationException.InnerException;

                                                    var exceptionMsg = "Call failed with AuthenticationException; Message: " + exceptionAsAuthenticationException.Message + " | " +
                                                                       "InnerException: Type: " +
                                                                       exceptionInnerException?.GetType().Name + " - Message: " + exceptionInnerException?.Message;
                                                    TraceInfo(traceId: "AuthenticationException", message: exceptionMsg, callerType: typeof(T), logger: logger, callerName: callerName);

                                                    authenticationResult = AuthenticationResult.Unspecified;
                                                }
                                            }
                                            else
                                            {
                                                // Only exceptions not flagged by IsCritical get
                                                // Unspecified and a warning that includes the full
                                                // exception. Flagged ones keep the default result
                                                // and are not traced.
                                                if (!exception.IsCritical())
                                                {
                                                    authenticationResult = AuthenticationResult.Unspecified;
                                                    TraceWarning(traceId: "CallFailed", message: "Call failed with an exception.", logger: logger, callerType: typeof(T), callerName: callerName, ex: exception);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The returned value is a core AuthenticationResult. WCF result codes are converted
            // before they reach here.
            return authenticationResult;
        }

        /// <summary>
        /// Delegates to the accumulator's Clear, discarding what it has collected for every trace
        /// id of this handler.
        /// </summary>
        public void ClearTraceAccumulation()
        {
            traceAccumulator.Clear();
        }

        private static bool TryGetAuthenticationResult(string exceptionMessage, out AuthenticationResult result)
        {
            // The empty check short-circuits before ClientCredentialsHelper.TryParseEnum. A
            // message succeeds only when that helper maps it to a WCF AuthenticationResult, which
            // is then converted to the core enum.
            if (!string.IsNullOrEmpty(exceptionMessage) && ClientCredentialsHelper.TryParseEnum(exceptionMessage, out WcfAuthenticationResult wcfAuthenticationResult))
            {
                result = wcfAuthenticationResult.ConvertToCoreAuthenticationResult();
                return true;
            }

            // Failure still assigns Unspecified, so callers that ignore the return value get a
            // defined result.
            result = AuthenticationResult.Unspecified;
            return false;
        }

        /// <summary>
        /// Traces a warning message.
        /// </summary>
        /// <param name="callerName">Caller name of the method that contains the block which traces the warning message.</param>
        /// <param name="traceId">An identifier to uniquely identify the exception trace message.</param>
        /// <param name="message">The message.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="callerType">The type of the class calling this method.</param>
        /// <param name="ex">The exception.</param>
        [Localizable(false)]
        public void TraceWarning(string traceId, [Localizable(false)] string message, ILog logger, Type callerType, [CallerMemberName]string callerName = "", Exception ex = null)
        {
            // The warning flag selects logger.Warn in Trace; otherwise identical to TraceInfo.
            Trace(traceId, message, logger, callerType, ex, callerName, true);
        }

        /// <summary>
        /// Traces the information from the inner exception of a <see cref="TargetInvocationException"/>.
        /// </summary>
        /// <param name="targetInvocationException">The target invocation exception.</param>
        /// <param name="logger">The logger to output the message.</param>
        /// <param name="callerType">Type of the class that called this method.</param>
        /// <param name="callerName">Name of the method that called TraceTargetInvocationException.</param>
        [Localizable(false)]
        public void TraceTargetInvocationException(TargetInvocationException targetInvocationException, ILog logger, Type callerType, [CallerMemberName]string callerName = "")
        {
            // Only the TargetInvocationException itself is checked; logger and callerType are used
            // unchecked.
            ArgumentGuard.VerifyNullObject(targetInvocationException, nameof(targetInvocationException));
            if (targetInvocationException.InnerException is TimeoutException)
            {
                // The timeout case traces only the inner message, without the exception object. It
                // uses the fixed caller name "TraceTargetInvocationException" rather than
                // callerName, so its prefix and accumulation key do not include the calling
                // member.
                TraceWarning(traceId: "TimeoutException", message: "Call failed with TargetInvocationException due to a TimeoutException. Message: " +
                             targetInvocationException.InnerException.Message, logger: logger, callerType: callerType, callerName: "TraceTargetInvocationException");
            }
            else
            {
                // Other inner exceptions are traced with the whole TargetInvocationException
                // attached, so the inner exception and its stack appear in the log.
                TraceWarning(traceId: "TargetInvocationException", message: "Call failed with TargetInvocationException.", logger: logger, callerType: callerType,
                             callerName: callerName, ex: targetInvocationException);
            }
        }

        /// <summary>
        /// Traces a frequently happening info message from an exception.
        /// </summary>
        /// <param name="callerName">Caller name of the method that contains the block which traces the warning message.</param>
        /// <param name="traceId">An identifier to uniquely identify the exception trace message.</param>
        /// <param name="message">The message.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="callerType">The type of the class calling this method.</param>
        /// <param name="ex">The exception.</param>
        [Localizable(false)]
        private void TraceInfo(string traceId, string message, Type callerType, ILog logger, [CallerMemberName]string callerName = "", Exception ex = null)
        {
            // Same as TraceWarning but written with logger.Info.
            Trace(traceId, message, logger, callerType, ex, callerName, false);
        }

        /// <summary>
        /// Traces a frequently happening exception.
        /// </summary>
        /// <param name="isWarning">true, if it is a warning; otherwise info.</param>
        [Localizable(false)]
        private void Trace(string traceId, string message, ILog logger, Type callerType, Exception ex, string callerName, bool isWarning)
        {
            // The unique id joins the caller type and callerName + traceId with a dot, with no
            // separator between the last two. For example, type IFooService, member Login and id
            // "MessageSecurityException" give "IFooService.LoginMessageSecurityException".
            var accumulatedTrace = 0;
            // The trace is written only when AccumulateTrace does not return true; otherwise it is
            // counted by the accumulator and nothing is logged.
            if (traceAccumulator?.AccumulateTrace(uniqueTraceId: string.Join(".", callerType.Name, callerName + traceId),
                                                  allowedRepeatRate: TraceAccumulatingTimeoutMinutes,
                                                  missedTraces: out accumulatedTrace) != true)
            {
                // Appends how many traces of this id were held back. For example, 3 missed traces
                // add " (Issue occurred 3 times since last trace)".
                if (accumulatedTrace > 0)
                {
                    message += $" (Issue occurred {accumulatedTrace} times since last trace)";
                }

                // The prefix omits the trace id. For the example above, the line starts
                // "[IFooService.Login] - ".
                var prefix = string.Join(".", callerType.Name, callerName);

                // With an exception the full ToString output, including the stack trace, follows
                // on a new line.
                var traceMessage = ex != null ?
                                       $"[{prefix}] - {message}{Environment.NewLine}{ex}" :
                                       $"[{prefix}] - {message}";

                if (isWarning)
                {
                    logger.Warn(traceMessage);
                }
                else
                {
                    logger.Info(traceMessage);
                }
            }
        }
    }
}
