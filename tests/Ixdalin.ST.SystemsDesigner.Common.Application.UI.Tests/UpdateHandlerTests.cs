using System;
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

        [Fact]
        public void StartPageOffersOnlyTheNewestVersionAndOnlyWhenItIsNewerThanThisOne()
        {
            var older = new UpdateDataDTO { Version = "0.5", Type = UpdateType.NewVersion, ActivationDate = new DateTime(2020, 1, 2) };
            var newest = new UpdateDataDTO { Version = "99.1", Type = UpdateType.NewVersion, ActivationDate = new DateTime(2031, 3, 4) };
            var newer = new UpdateDataDTO { Version = "99.0", Type = UpdateType.NewVersion, ActivationDate = new DateTime(2030, 1, 1) };

            // the updates stored by the last start-up check, read by the update service at this start
            UpdatesViewModel panel = StartPagePanel(older, newest, newer);
            var entry = Assert.IsType<NewVersionUpdateEntry>(Assert.Single(panel.Items));
            Assert.Equal(UpdateType.NewVersion, entry.Type);
            Assert.StartsWith("2031-03-04", entry.Subtitle);
            Assert.True(panel.IsVisible && panel.SelectedByDefault);

            Assert.False(StartPagePanel(older).IsVisible);
        }

        private static UpdatesViewModel StartPagePanel(params UpdateDataDTO[] storedUpdates)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterInstance(new AppHost { Stored = storedUpdates.ToList() }).As<IUpdatesHost>();
            builder.RegisterInstance(new TempFolder()).As<ITempFileProvider>();
            builder.RegisterInstance(new Closer()).As<IApplicationCloser>();
            builder.RegisterType<Common.UI.PopupModelProvider>().As<Foundation.IPopupModelProvider>().SingleInstance();
            builder.RegisterType<UpdatesLoader>().As<IUpdatesLoader>().SingleInstance();
            builder.RegisterType<UpdateService>().As<IUpdateService>().SingleInstance();
            builder.RegisterType<UpdatesFactory>().As<IUpdatesFactory>().SingleInstance();
            builder.RegisterType<UpdatesViewModel>().As<ISideContentItem>().SingleInstance();
            using (var container = builder.Build())
            {
                return (UpdatesViewModel)container.Resolve<ISideContentItem>();
            }
        }

        /// <summary>Test double of 036 ApplicationCloser (the panel never closes the application here).</summary>
        private sealed class Closer : IApplicationCloser
        {
            public Task<bool> CanClose() => Task.FromResult(false);

            public void Close()
            {
            }
        }

        /// <summary>Test double of 036 UpdatesHost (config ServerURL and stored updates).</summary>
        private sealed class AppHost : IUpdatesHost
        {
            public string BaseUrl { get; set; }

            public List<UpdateDataDTO> Stored { get; set; } = new List<UpdateDataDTO>();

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
