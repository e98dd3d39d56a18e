using System;
using System.Security;
using System.Threading.Tasks;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.OnvifCameraEventDriverTool.ViewModels;
using Ixdalin.RcpProxy;
using VsgServer;
using Xunit;

namespace Ixdalin.OnvifCameraEventDriverTool.Tests
{
    public class LoginViewModelTests : IDisposable
    {
        private readonly VsgListener vsg = new VsgListener("service", "secret");

        public void Dispose()
        {
            vsg.Dispose();
        }

        [Fact]
        public void LoginHandsTheConnectedManagerOn()
        {
            var login = new LoginViewModel(new RcpProxyFactory());
            var succeeded = new TaskCompletionSource<LoginSuccessEventArgs>();
            login.LoginSucceeded += (s, e) => succeeded.TrySetResult(e);

            login.SetLoginDetailAndConnect(new VsgLoginDetail("127.0.0.1", vsg.Port, "service", Secure("secret")));

            Assert.True(succeeded.Task.Wait(10000));
            using (var manager = succeeded.Task.Result.RcpManager)
            {
                Assert.True(manager.IsConnected);
                Assert.Equal("127.0.0.1", succeeded.Task.Result.VsgLoginData.NetworkAddress);
            }
        }

        [Fact]
        public void PasswordWithAnAtSignAndASlashLogsIn()
        {
            using (var gateway = new VsgListener("service", "p@ss/w0rd"))
            {
                var login = new LoginViewModel(new RcpProxyFactory());
                var succeeded = new TaskCompletionSource<LoginSuccessEventArgs>();
                login.LoginSucceeded += (s, e) => succeeded.TrySetResult(e);

                login.SetLoginDetailAndConnect(new VsgLoginDetail("127.0.0.1", gateway.Port, "service", Secure("p@ss/w0rd")));

                Assert.True(succeeded.Task.Wait(10000), login.Message);
                succeeded.Task.Result.RcpManager.Dispose();
            }
        }

        [Fact]
        public void WrongPasswordShowsTheCredentialWarning()
        {
            var login = new LoginViewModel(new RcpProxyFactory());
            bool succeeded = false;
            login.LoginSucceeded += (s, e) => succeeded = true;

            login.SetLoginDetailAndConnect(new VsgLoginDetail("127.0.0.1", vsg.Port, "service", Secure("guess")));

            Assert.True(SpinWait(() => login.Message == Properties.Resources.WrongCredential));
            Assert.Equal(Ixdalin.Frontend.Framework.Wpf.Controls.CommonInfoCategory.Warning, login.Category);
            Assert.False(succeeded);
        }

        [Fact]
        public void OlderGatewayWarningNamesItsVersionAndTheMinimum()
        {
            vsg.SoftwareVersion = "00000601";
            var login = new LoginViewModel(new RcpProxyFactory());

            login.SetLoginDetailAndConnect(new VsgLoginDetail("127.0.0.1", vsg.Port, "service", Secure("secret")));

            Assert.True(SpinWait(() => login.Message?.Contains("6.1.0") == true), login.Message);
            Assert.Contains(VsgRcpManager.SupportedVsgVersion.ToString(), login.Message);
            Assert.Equal(Ixdalin.Frontend.Framework.Wpf.Controls.CommonInfoCategory.Warning, login.Category);
        }

        [Fact]
        public void PortOutsideTheRangeBlocksConnect()
        {
            var login = new LoginViewModel(new RcpProxyFactory());

            login.Port = "65536";

            Assert.False(((System.Windows.Input.ICommand)login.ConnectCommand).CanExecute(null));
            Assert.Equal(Properties.Resources.InvalidPort, login.Message);
            login.Port = "8443";
            Assert.True(((System.Windows.Input.ICommand)login.ConnectCommand).CanExecute(null));
        }

        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text)
            {
                secure.AppendChar(c);
            }
            return secure;
        }

        private static bool SpinWait(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (!condition() && DateTime.UtcNow < until)
            {
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }
    }
}
