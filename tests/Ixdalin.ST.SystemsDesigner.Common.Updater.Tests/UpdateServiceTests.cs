using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater.Tests
{
    public sealed class UpdateServiceTests : IDisposable
    {
        private readonly IContainer _container;
        private readonly UpdateServerStandIn _server;
        private readonly AppHost _host;
        private readonly string _tempFolder = Path.Combine(Path.GetTempPath(), "ssd-updates-" + Guid.NewGuid().ToString("N"));

        public UpdateServiceTests()
        {
            var installer = Encoding.ASCII.GetBytes("installer 2.1");
            _server = new UpdateServerStandIn("SSD", new UpdateFileDTO
            {
                Info = new UpdateDataDTO { Id = 7, Version = "2.1", Application = "SSD", Type = UpdateType.NewVersion, Hash = Md5(installer) },
                File = installer,
            });
            _host = new AppHost { BaseUrl = _server.BaseUrl };
            Directory.CreateDirectory(_tempFolder);

            // registered as the application shell (036) registers them
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterInstance(_host).As<IUpdatesHost>();
            builder.RegisterInstance(new TempFolder(_tempFolder)).As<ITempFileProvider>();
            builder.RegisterType<UpdatesLoader>().As<IUpdatesLoader>().SingleInstance();
            builder.RegisterType<UpdateService>().As<IUpdateService>().SingleInstance();
            _container = builder.Build();
        }

        public void Dispose()
        {
            _container.Dispose();
            _server.Dispose();
            Directory.Delete(_tempFolder, true);
        }

        [Fact]
        public async Task TheCheckStoresTheOfferedVersionAndTheDownloadWritesTheInstaller()
        {
            var service = _container.Resolve<IUpdateService>();

            await service.CheckAsync();
            Assert.Equal("2.1", _host.Stored.Single().Version);
            Assert.Equal(UpdateType.NewVersion, _host.Stored.Single().Type);
            Assert.Equal("2.1", service.Updates.Single().Version);

            var path = await service.DownloadAsync();
            Assert.StartsWith(_tempFolder, path);
            Assert.Equal("installer 2.1", File.ReadAllText(path));
        }

        [Fact]
        public async Task NoUpdateOnTheServerStoresAnEmptyList()
        {
            _server.Update = null;

            await _container.Resolve<IUpdateService>().CheckAsync();

            Assert.Empty(_host.Stored);
        }

        [Fact]
        public async Task ACorruptedDownloadIsRefused()
        {
            _server.Update.File = Encoding.ASCII.GetBytes("tampered");

            var error = await Assert.ThrowsAsync<UpdateServiceException>(() => _container.Resolve<IUpdateService>().DownloadAsync());

            Assert.Equal("Update file corrupted", error.Message);
            Assert.Empty(Directory.GetFiles(_tempFolder));
        }

        private static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>Test double of the application's update settings (036 UpdatesHost: config ServerURL and stored updates).</summary>
        private sealed class AppHost : IUpdatesHost
        {
            public string BaseUrl { get; set; }

            public List<UpdateDataDTO> Stored { get; private set; } = new List<UpdateDataDTO>();

            public string ApplicationId => "SSD";

            public List<UpdateDataDTO> ReadStoredUpdates() => Stored;

            public void StoreUpdatesData(List<UpdateDataDTO> updates) => Stored = updates;

            public string ReadBaseUrl() => BaseUrl;
        }

        /// <summary>Test double of the application's temp file service (036 TempFilesService).</summary>
        private sealed class TempFolder : ITempFileProvider
        {
            private readonly string _folder;

            public TempFolder(string folder)
            {
                _folder = folder;
            }

            public string GetTempFileName(string fileNameFormat) => Path.Combine(_folder, string.Format(fileNameFormat, Guid.NewGuid().ToString("N")));
        }
    }
}
