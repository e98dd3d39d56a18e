using System;
using log4net;
using PostSharp.Aspects;

namespace Ixdalin.MAP.Core.Aspects
{
    /// <summary>
    /// Logs an exception of a method of the marked class with the method's name and lets it propagate.
    /// </summary>
    [Serializable]
    public class PostSharpExceptionAspect : OnExceptionAspect
    {
        public override void OnException(MethodExecutionArgs args)
        {
            LogManager.GetLogger(args.Method.DeclaringType).Error(string.Format("Exception in {0}: {1}", args.Method.Name, args.Exception.Message), args.Exception);
            args.FlowBehavior = FlowBehavior.RethrowException;
        }
    }
}
