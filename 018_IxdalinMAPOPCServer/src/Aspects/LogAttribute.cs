using System;
using log4net;
using PostSharp.Aspects;

namespace Ixdalin.MAP.OPC.Server.Aspects
{
    /// <summary>
    /// Logs an exception of the marked method with the method's name and lets it propagate.
    /// </summary>
    [Serializable]
    public class LogAttribute : OnExceptionAspect
    {
        public override void OnException(MethodExecutionArgs args)
        {
            LogManager.GetLogger(args.Method.DeclaringType).Error(string.Format("Exception in {0}: {1}", args.Method.Name, args.Exception.Message), args.Exception);
            args.FlowBehavior = FlowBehavior.RethrowException;
        }
    }
}
