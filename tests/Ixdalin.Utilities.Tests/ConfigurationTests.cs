using System;
using System.IO;
using Ixdalin.Utilities.EncryptedConfiguration;
using Ixdalin.Utilities.XML;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    public class Settings
    {
        public string Server { get; set; } = "127.0.0.1";

        public int Port { get; set; } = 8080;
    }

    public class ConfigurationTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose() => File.Delete(path);

        [Fact]
        public void EncryptedDefaultConfigurationIsReadBack()
        {
            new DefaultConfigurationWriter<Settings>().WriteEncrypted(path);
            Assert.DoesNotContain("127.0.0.1", File.ReadAllText(path));

            var result = new ConfigurationReader<Settings>().Read(path, out var settings);

            Assert.Equal(ConfigurationState.Ok, result.ConfigurationState);
            Assert.Equal("127.0.0.1", settings.Server);
            Assert.Equal(8080, settings.Port);
        }

        [Fact]
        public void MissingOrPlainFileIsReportedAndGivesNoConfiguration()
        {
            Assert.Equal(ConfigurationState.Missing, new ConfigurationReader<Settings>().Read(path, out var missing).ConfigurationState);
            Assert.Null(missing);

            new DefaultConfigurationWriter<Settings>().Write(path);
            var result = new ConfigurationReader<Settings>().Read(path, out var plain);
            Assert.Equal(ConfigurationState.Corrupted, result.ConfigurationState);
            Assert.Single(result.Errors);
            Assert.Null(plain);
        }

        [Fact]
        public void XmlUtilityWritesWithoutSchemaNamespacesAndReadsBack()
        {
            XmlUtility.Serialize(new Settings { Server = "panel", Port = 1 }, path, true);
            Assert.DoesNotContain("xmlns:xsi", File.ReadAllText(path));

            var settings = (Settings)XmlUtility.Deserialize(typeof(Settings), path);
            Assert.Equal("panel", settings.Server);
            Assert.Equal(1, settings.Port);
        }

        [Fact]
        public void FaultRefusesBlankTextWithItsResourceMessage()
        {
            var exception = Assert.Throws<ArgumentException>(() => new Fault(" ", "message", null, null));
            Assert.StartsWith("Error value must not be null or empty", exception.Message);
        }
    }
}
