using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Ixdalin.ST.SystemsDesigner.Common.Updater.Tests;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI.Tests
{
    public class UpdateHandlerTests
    {
        [Fact]
        public async Task StartupUpdateCheckStoresTheOfferedVersionAndLetsTheStartGoOn()
        {
            using (var server = new UpdateServerStandIn("SSD", new UpdateFileDTO
            {
                Info = new UpdateDataDTO { Id = 7, Version = "2.1", Application = "SSD", Type = UpdateType.NewVersion },
            }))
            {
                var host = new AppHost { BaseUrl = server.BaseUrl };

                // registered as the application shell (036 Module) registers them
                var builder = new ContainerBuilder();
                builder.RegisterModule(new Foundation.Imp.Module());
                builder.RegisterInstance(host).As<IUpdatesHost>();
                builder.RegisterInstance(new TempFolder()).As<ITempFileProvider>();
                builder.RegisterType<UpdatesLoader>().As<IUpdatesLoader>().SingleInstance();
                builder.RegisterType<UpdateService>().As<IUpdateService>().SingleInstance();
                builder.RegisterType<UpdateHandler>().As<IStartupChecker>().SingleInstance();
                using (var container = builder.Build())
                {
                    Assert.True(await container.Resolve<IStartupChecker>().Check());
                }

                Assert.Equal("2.1", host.Stored.Single().Version);
            }
        }

        /// <summary>Test double of 036 UpdatesHost (config ServerURL and stored updates).</summary>
        private sealed class AppHost : IUpdatesHost
        {
            public string BaseUrl { get; set; }

            public List<UpdateDataDTO> Stored { get; private set; } = new List<UpdateDataDTO>();

            public string ApplicationId => "SSD";

            public List<UpdateDataDTO> ReadStoredUpdates() => Stored;

            public void StoreUpdatesData(List<UpdateDataDTO> updates) => Stored = updates;

            public string ReadBaseUrl() => BaseUrl;
        }

        /// <summary>Test double of 036 TempFilesService (the check downloads nothing).</summary>
        private sealed class TempFolder : ITempFileProvider
        {
            public string GetTempFileName(string fileNameFormat) => System.IO.Path.GetTempFileName();
        }
    }
}
