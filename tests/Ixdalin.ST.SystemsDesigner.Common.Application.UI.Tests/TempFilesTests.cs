using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI.Tests
{
    public class TempFilesTests
    {
        [Fact]
        public async Task TempFileOfTheLastSessionIsDeletedByTheNextStartupCheck()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            using (var container = builder.Build())
            {
                // last session: a file is handed out and tracked; closing the session stores the list
                string file;
                using (var session = container.BeginLifetimeScope(b => b.RegisterType<TempFilesService>().As<ITempFileProvider>()))
                {
                    file = session.Resolve<ITempFileProvider>().GetTempFileName("Safety-Systems-Designer-{0}.exe");
                    File.WriteAllText(file, "installer");
                }

                // next start: the start-up checker removes it and lets the start go on
                using (var session = container.BeginLifetimeScope(b => b.RegisterType<TempFilesService>().As<IStartupChecker>()))
                {
                    Assert.True(await session.Resolve<IStartupChecker>().Check());
                    var clock = Stopwatch.StartNew();
                    while (File.Exists(file) && clock.ElapsedMilliseconds < 30000)
                    {
                        Thread.Sleep(20);
                    }
                    Assert.False(File.Exists(file));
                }
            }
        }
    }
}
