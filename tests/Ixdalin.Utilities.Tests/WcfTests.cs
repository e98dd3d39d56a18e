using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    [ServiceContract]
    public interface IPanelStateService
    {
        [OperationContract]
        string GetState();
    }

    public class WcfTests : IDisposable
    {
        private readonly string configPath = Path.Combine(Path.GetTempPath(), "wcf-" + Guid.NewGuid().ToString("N") + ".config");

        public void Dispose() => File.Delete(configPath);

        [Fact]
        public void ChannelFactoryTakesEndpointAndBindingFromTheGivenConfigurationFile()
        {
            File.WriteAllText(configPath, @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <system.serviceModel>
    <bindings>
      <basicHttpBinding>
        <binding name=""small"" maxReceivedMessageSize=""12345"" />
      </basicHttpBinding>
    </bindings>
    <client>
      <endpoint name=""state"" address=""http://127.0.0.1:8733/state"" binding=""basicHttpBinding"" bindingConfiguration=""small""
                contract=""Ixdalin.Utilities.Tests.IPanelStateService"" />
    </client>
  </system.serviceModel>
</configuration>");
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);

            var factory = new ConfigurableChannelFactory<IPanelStateService>("state", configuration);

            Assert.Equal(new Uri("http://127.0.0.1:8733/state"), factory.Endpoint.Address.Uri);
            Assert.Equal(12345, ((BasicHttpBinding)factory.Endpoint.Binding).MaxReceivedMessageSize);
        }

        [Fact]
        public void RetryExecuterRepeatsOnlyTheNamedExceptionsUpToTheLimit()
        {
            var calls = 0;
            var executer = new RetryExecuter(3, typeof(TimeoutException));
            Assert.Equal("ok", executer.Execute(() => ++calls < 3 ? throw new TimeoutException() : "ok"));
            Assert.Equal(3, calls);

            calls = 0;
            Assert.Throws<TimeoutException>(() => executer.Execute(() => { calls++; throw new TimeoutException(); }));
            Assert.Equal(3, calls);

            calls = 0;
            Assert.Throws<InvalidOperationException>(() => executer.Execute(() => { calls++; throw new InvalidOperationException(); }));
            Assert.Equal(1, calls);
        }
    }
}
