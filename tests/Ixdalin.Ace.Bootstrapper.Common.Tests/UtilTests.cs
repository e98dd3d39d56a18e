using System.IO;
using System.Linq;
using System.Security;
using Ionic.Zip;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Ixdalin.Ace.Bootstrapper.Common.Tests
{
    public class UtilTests
    {
        [Fact]
        public void BootstrapperApplicationDataGivesBundleAndPackages()
        {
            var bundle = BootstrapperUtil.ParseBootstrapperApplicationData();

            Assert.Equal("Test bundle", bundle.Name);
            Assert.Equal("{11111111-1111-1111-1111-111111111111}", bundle.ProductCode);
            Assert.True(bundle.PerMachine);
            Assert.Equal("WixBundleLog", bundle.LogVariable);
            Assert.Equal(new[] { "NetFx48Web", "PeripheralDeviceAddonHardwareSetup", "CredentialManagementSetup", "MobileAccessSetup", "ImportExportSetup" }, bundle.Packages.Select(p => p.Id));
            Assert.True(bundle.Packages[0].IsPermanent);
            Assert.False(bundle.Packages[3].IsPermanent);
        }

        [Theory]
        [InlineData(RelatedOperation.Downgrade, true)]
        [InlineData(RelatedOperation.MajorUpgrade, false)]
        public void UpgradingMeansANewerBundleWasFound(RelatedOperation operation, bool upgrading)
        {
            Assert.Equal(upgrading, BootstrapperUtil.IsUpgrading(new Bundle { RelatedBundle = new RelatedBundle { Operation = operation } }));
        }

        [Theory]
        [InlineData(@"C:\Program Files (x86)\Ixdalin Sicherheitssysteme\Ixdalin Mobile Access", true)]
        [InlineData(@"Program Files\Ixdalin", false)]
        [InlineData(@"C:\Ixdalin|Mobile", false)]
        [InlineData(@"C:\Ixdalin\Mobile.", false)]
        [InlineData(@"C:\Ixdalin\\Mobile", false)]
        [InlineData("", false)]
        public void InstallFolderMustBeAnAbsoluteWindowsPath(string path, bool valid)
        {
            Assert.Equal(valid, PathUtil.IsValidPath(path));
        }

        [Fact]
        public void FreeSpaceIsShownForReadableDrivesOnly()
        {
            Assert.Matches(@"^\d+([.,]\d)? (B|KB|MB|GB|TB)$", DiskUtil.GetFreeSpace(Path.GetTempPath()));
            Assert.Equal(string.Empty, DiskUtil.GetFreeSpace("relative"));
        }

        [Fact]
        public void SettingsZipIsAcceptedOnlyWithItsPassword()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            try
            {
                using (var zip = new ZipFile())
                {
                    zip.Password = "s3cret";
                    zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                    zip.AddEntry(ConfigurationFileWorker.SettingsEntryName, "{}");
                    zip.Save(path);
                }

                Assert.True(ConfigurationFileWorker.CheckZIPFile(path, Secure("s3cret")));
                Assert.False(ConfigurationFileWorker.CheckZIPFile(path, Secure("wrong")));
            }
            finally
            {
                File.Delete(path);
            }
        }

        internal static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text)
            {
                secure.AppendChar(c);
            }

            return secure;
        }
    }
}
