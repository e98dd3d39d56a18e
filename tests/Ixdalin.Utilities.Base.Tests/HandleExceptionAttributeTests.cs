using System;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using PostSharp.Aspects;
using Xunit;

namespace Ixdalin.Utilities.Base.Tests
{
    public class HandleExceptionAttributeTests
    {
        // The aspect is not woven here (stubs/PostSharp has no weaver): the test hands it a failed method's
        // exception the way the woven catch block does.
        private static MethodExecutionArgs HandleFailureOf(string methodName, HandleExceptionAttribute aspect)
        {
            var args = new MethodExecutionArgs
            {
                Method = typeof(HandleExceptionAttributeTests).GetMethod(methodName, BindingFlags.Static | BindingFlags.NonPublic),
                Exception = new TimeoutException("panel did not answer")
            };
            aspect.OnException(args);
            return args;
        }

        private static void RefreshPanel()
        {
        }

        [Fact]
        public void ExceptionIsLoggedAndSwallowedOrRethrownAsTheAttributeSays()
        {
            var appender = new MemoryAppender();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(HandleExceptionAttribute).Assembly), appender);

            Assert.Equal(FlowBehavior.Continue, HandleFailureOf(nameof(RefreshPanel), new HandleExceptionAttribute(typeof(Exception), false)).FlowBehavior);
            Assert.Equal(FlowBehavior.RethrowException, HandleFailureOf(nameof(RefreshPanel), new HandleExceptionAttribute(typeof(Exception), true)).FlowBehavior);

            var messages = appender.GetEvents().Select(e => e.RenderedMessage).ToList();
            Assert.Equal(2, messages.Count);
            Assert.All(messages, m => Assert.Contains("RefreshPanel with message panel did not answer", m));
        }
    }
}
