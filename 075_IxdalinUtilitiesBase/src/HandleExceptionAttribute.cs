using log4net;
using PostSharp.Aspects;
using System;
using System.Reflection;

namespace Ixdalin.Utilities.Base
{
    /// <summary>
    /// HandleExceptionAttribute class handles the exception and then decide to rethrow the exception or continue further.
    /// </summary>
    [Serializable]
    public class HandleExceptionAttribute : OnExceptionAspect
    {
        private readonly Type expectedException;
        private readonly Boolean rethrowException;
        /// <summary>
        /// PostSharp serializes the aspect at build time, so the logger is kept out of
        /// serialization and assigned at run time instead.
        /// </summary>
        [NonSerializedAttribute]
        private ILog logger;

        /// <summary>
        /// HandleExceptionAttribute class constructor.
        /// </summary>
        public HandleExceptionAttribute(Type exceptionType, Boolean rethrow)
        {
            expectedException = exceptionType;
            rethrowException = rethrow;
        }

        /// <summary>
        /// OnException which handles the exception.
        /// </summary>
        public override void OnException(MethodExecutionArgs args)
        {
            // The declaring type here is this attribute class, so every entry uses its logger,
            // whatever method failed.
            logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.ErrorFormat("Excpetion of type {0} occured during execution of method {1} with message {2} and stack trace {3}",
                expectedException, args.Method.Name, args.Exception.Message, args.Exception.StackTrace);
            if (rethrowException || !expectedException.IsInstanceOfType(args.Exception))
            {
                args.FlowBehavior = FlowBehavior.RethrowException;
                return;
            }
            // Continue swallows the exception and the marked method returns normally, so callers
            // get the return type's default value.
            args.FlowBehavior = FlowBehavior.Continue;
        }
    }
}
