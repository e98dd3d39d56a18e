using System;
using System.Linq;
using System.Reflection;
using Autofac;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    /// <summary>
    /// Builds the container the way the desktop start and the API do, with the Foundation module.
    /// A test may pass command line arguments, which then rank like the real command line, and
    /// add its own registrations.
    /// </summary>
    internal static class FoundationContainer
    {
        public static IContainer Build(params string[] commandLine)
        {
            return Build(null, commandLine);
        }

        public static IContainer Build(Action<ContainerBuilder> register, params string[] commandLine)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Module());
            if (commandLine.Length > 0)
            {
                // The command line provider's own constructor reads the process arguments; the
                // internal one takes them from the test.
                var provider = (IConfigurationProvider)Activator.CreateInstance(
                    typeof(CommandLineConfigurationProvider),
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new object[] { new[] { "SystemsDesigner.exe" }.Concat(commandLine).ToArray() },
                    null);
                builder.RegisterInstance(provider).As<IConfigurationProvider>()
                    .WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 10));
            }

            register?.Invoke(builder);
            return builder.Build();
        }
    }
}
