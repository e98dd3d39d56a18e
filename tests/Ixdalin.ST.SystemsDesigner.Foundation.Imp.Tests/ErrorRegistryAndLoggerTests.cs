using System;
using System.Linq;
using Autofac;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class ErrorRegistryAndLoggerTests : IDisposable
    {
        private readonly MemoryTarget _log = new MemoryTarget { Layout = "${logger}|${level}|${message}" };

        public ErrorRegistryAndLoggerTests()
        {
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(_log);
            NLog.LogManager.Configuration = config;
        }

        public void Dispose()
        {
            NLog.LogManager.Configuration = null;
        }

        [Fact]
        public void ErrorsAreListedOncePerSourceAndRemovedAgain()
        {
            using (var container = FoundationContainer.Build())
            {
                var errors = container.Resolve<IErrorRegistry>();
                var list = container.Resolve<IErrorProvider>().ErrorsCollection;
                var source = new object();

                errors.Register(source, "first", null, ErrorTypes.Warning);
                errors.Register(source, "second", null, ErrorTypes.Error);
                Assert.Equal("second", list.Single().Message);

                errors.Unregister(source);
                Assert.Empty(list);
            }
        }

        [Fact]
        public void HiddenSourceStaysHiddenUnlessItsErrorMayNotBeHidden()
        {
            using (var container = FoundationContainer.Build())
            {
                var errors = container.Resolve<IErrorRegistry>();
                var list = container.Resolve<IErrorProvider>().ErrorsCollection;

                errors.Register("a", "hidden", null, ErrorTypes.Warning);
                errors.Hide("a");
                errors.Register("a", "again", null, ErrorTypes.Warning);
                Assert.Empty(list);

                errors.Register("b", "kept", null, ErrorTypes.Error | ErrorTypes.DoNotHide);
                errors.Hide("b");
                errors.Register("b", "shown again", null, ErrorTypes.Error);
                Assert.Equal("shown again", list.Single().Message);
            }
        }

        [Fact]
        public void LoggerWritesHeaderStartupErrorsMessagesAndUserActions()
        {
            using (var container = FoundationContainer.Build())
            {
                var errors = container.Resolve<IErrorRegistry>();
                errors.Register(this, "before the logger", new InvalidOperationException("boom"), ErrorTypes.Error);

                errors.Log = container.Resolve<ILogger>();
                errors.Log.Info("Starting").UserAction("Open project");
                errors.Register("calc", "calculated", null, ErrorTypes.Information);

                var logs = _log.Logs.ToList();
                Assert.StartsWith("Header|Info|OS ", logs[1]);
                Assert.Contains(logs, l => l.EndsWith("|Error|before the logger"));
                Assert.Contains(logs, l => l.EndsWith("|Info|Starting"));
                Assert.Contains("UserActions|Info|Open project", logs);
                Assert.Contains(logs, l => l.EndsWith("|Info|calculated"));
            }
        }
    }
}
