/*
 * Declares how exceptions met while authenticating a session are mapped to an AuthenticationResult
 * and traced to a supplied log4net logger.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using log4net;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Shared.Communication.Client;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public interface IAuthenticationExceptionHandler
    {
        /// <summary>
        /// The compiler fills callerName with the calling member's name unless it is passed
        /// explicitly.
        /// </summary>
        AuthenticationResult GetAuthenticationResult<T>(Exception exception, ISession<T> session, UserCredentials credentials, ILog logger,
                                                        [CallerMemberName] string callerName = "");

        void ClearTraceAccumulation();

        void TraceTargetInvocationException(TargetInvocationException targetInvocationException, ILog logger, Type callerType, [CallerMemberName] string callerName = "");
        /// <summary>
        /// ex defaults to null, so a warning can be traced without an exception attached.
        /// </summary>
        void TraceWarning(string traceId, [Localizable(false)] string message, ILog logger, Type callerType, [CallerMemberName] string callerName = "", Exception ex = null);
    }
}
