using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Ixdalin.Ace.Bootstrapper.Common.Tests
{
    /// <summary>
    /// The wizard pages on a model that detected the Mobile Access bundle (full UI).
    /// </summary>
    public class WizardPageTests
    {
        private readonly EngineRun _run;
        private readonly Package _package;
        private readonly InstallerViewModel _installer = new InstallerViewModel();

        public WizardPageTests()
        {
            _run = new EngineRun(LaunchAction.Install, Display.Full, "MobileAccessSetup");
            _run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Absent;
            _run.Detect();
            _package = _run.Model.Packages.Single(p => p.Id == "MobileAccessSetup");
        }

        private FakeEngine Engine => _run.Engine;

        private static string Error(IDataErrorInfo page, string property) => page[property];

        [Fact]
        public void CommonConfigPageHandsFolderAndCompanyToTheEngine()
        {
            Engine.Variables["InstallFolder"] = @"C:\Ixdalin\Mobile Access\";
            var page = new CommonConfigPage(_package, _run.Model, _installer);
            page.Initialize();
            Assert.Equal(@"C:\Ixdalin\Mobile Access", page.InstallFolder);

            page.CompanyName = "   ";
            Assert.False(page.ValidatePage());
            Assert.Equal("Value must be specified", Error(page, nameof(page.CompanyName)));

            page.CompanyName = " Ixdalin ";
            page.InstallFolder = @" C:\Ixdalin\Target ";
            Assert.True(page.ValidatePage());
            page.CommitPage();

            Assert.Equal(@"C:\Ixdalin\Target", Engine.Variables["InstallFolder"]);
            Assert.Equal("Ixdalin", Engine.Variables["CompanyName"]);
            Assert.True(page.ShouldBeDisplayed(LaunchAction.Install));
            Assert.False(page.ShouldBeDisplayed(LaunchAction.Uninstall));
        }

        [Fact]
        public void MacConfigPageChecksPortAndMacNumber()
        {
            var page = new MacConfigPage(_package, _run.Model, _installer);
            page.Initialize();
            page.DmsName = "dms-host";
            page.DmsPort = "port";
            Assert.False(page.ValidatePage());
            page.DmsPort = "6003";
            page.TwinMacMode = "3";
            Assert.False(page.ValidatePage());
            page.TwinMacMode = "2";
            Assert.True(page.ValidatePage());

            page.CommitPage();

            Assert.Equal("dms-host", Engine.Variables["DMSNAME"]);
            Assert.Equal("6003", Engine.Variables["DMSPORT"]);
            Assert.Equal("2", Engine.Variables["MACNUMBER"]);
            Assert.False(Engine.Variables.ContainsKey("TWINMACNAME"));
        }

        [Fact]
        public void SqlConfigPageChecksInstanceAndHandsTheServerToTheEngine()
        {
            Engine.Variables["SqlServer"] = "db-host";
            var page = new SqlConfigPage(_package, _run.Model, _installer);
            page.Initialize();
            Assert.False(page.IsLocalDatabase);

            page.SqlInstance = "1nvalid-name";
            Assert.False(page.ValidatePage());
            Assert.Equal("Invalid instance name", Error(page, nameof(page.SqlInstance)));
            page.SqlInstance = "ACE_2022";
            page.SqlUserName = " sa ";
            page.SqlPassword = UtilTests.Secure("pw");
            Assert.True(page.ValidatePage());
            page.CommitPage();

            Assert.Equal("db-host", Engine.Variables["SqlServer"]);
            Assert.Equal("ACE_2022", Engine.Variables["SqlInstance"]);
            Assert.Equal("sa", Engine.Variables["SqlUserName"]);
            Assert.Equal("pw", Engine.Variables["SqlPassword"]);
        }

        [Fact]
        public void SqlConnectionTestReportsAnUnreachableServer()
        {
            var page = new SqlConfigPage(_package, _run.Model, _installer) { IsLocalDatabase = false, SqlServer = "localhost,1", SqlUserName = "sa" };

            page.TestConnectionAsync().Wait(TimeSpan.FromSeconds(30));

            Assert.True(page.IsConnectionFailed);
            Assert.Equal("Sql connection failed", page.ConnectionStatus);
        }

        [Fact]
        public void XProtectPageIsShownOnlyWhenThePackageIsPlanned()
        {
            Engine.Variables["PluginInstallFolder"] = @"C:\MIPPlugins\AmsPlugin\";
            var page = new XProtectPluginConfigPage(_package, _run.Model, _installer);
            page.Initialize();
            page.CommitPage();
            Assert.Equal(@"C:\MIPPlugins\AmsPlugin", Engine.Variables["PluginInstallFolder"]);

            Assert.True(page.ShouldBeDisplayed(LaunchAction.Install));
            _package.RequestState = RequestState.None;
            Assert.False(page.ShouldBeDisplayed(LaunchAction.Install));
        }

        [Fact]
        public void CertificatePageForcesANewCertificateWhenNoneExists()
        {
            var page = new CertificatePage(_package, _run.Model, _installer);
            page.Initialize();

            Assert.True(page.CreateOrRecreate);
            Assert.False(page.ShowCreateOption);
            page.DnsName = "ace.example.local";
            page.IPAddress = "10.0.0";
            Assert.False(page.ValidatePage());
            page.IPAddress = "10.0.0.5";
            Assert.True(page.ValidatePage());
            page.CommitPage();

            Assert.Equal("ace.example.local", Engine.Variables["DnsName"]);
            Assert.Equal("10.0.0.5", Engine.Variables["IPAddress"]);
            Assert.Equal("true", Engine.Variables["CreateCertificate"]);
        }

        [Fact]
        public void DistributedSetupShowsThePagesOfTheChosenRole()
        {
            Engine.Variables[PageFactory.IsDistributedVariable] = "1";
            Engine.Variables["InstallFolder"] = @"C:\Ixdalin";
            Engine.Variables["DnsName"] = string.Empty;
            var pages = PageFactory.CreatePages(_run.Model, _installer);
            var envPlace = pages.OfType<DistributedEnvPlacePage>().Single();
            Assert.False(envPlace.ValidatePage());

            envPlace.ACSCommand.Execute(null);

            Assert.Equal("True", Engine.Variables[PageFactory.IsDistributedAcsVariable]);
            Assert.Equal("Companion wizard", _installer.SetupContext);
            var shown = pages.Where(p => p.ShouldBeDisplayed(LaunchAction.Install)).Select(p => p.GetType().Name);
            Assert.Equal(new[] { "DistributedEnvPlacePage", "DistributedACSInfoPage", "CertificatePage", "DistributedACSCreateFilePage", "DistributedACSSwitchMachinePage", "DistributedACSCongratulationsPage" }, shown);

            envPlace.MobileAccessBackendCommand.Execute(null);

            shown = pages.Where(p => p.ShouldBeDisplayed(LaunchAction.Install)).Select(p => p.GetType().Name);
            Assert.Equal(new[] { "DistributedEnvPlacePage", "DistributedMobileAccessSwitchMachinePage", "DistributedMobileAccessUploadFilePage", "CommonConfigPage" }, shown);
        }

        [Fact]
        public void WithoutDistributionOnlyThePagesOfDefinedVariablesAreMade()
        {
            Engine.Variables["InstallFolder"] = @"C:\Ixdalin";

            var pages = PageFactory.CreatePages(_run.Model, _installer);

            Assert.IsType<CommonConfigPage>(Assert.Single(pages));
            Assert.False(PageFactory.IsDistributed(_run.Model));
        }

        [Fact]
        public void SettingsFileIsNotCreatedWithoutAccessManagementSystem()
        {
            var worker = new ConfigurationFileWorker
            {
                DnsName = "ace",
                DirectoryName = Path.GetTempPath(),
                UserPassword = UtilTests.Secure("s3cret"),
                IdentityServerHostnamePort = "ids:44333",
                CreateCertificate = "false",
            };

            Assert.Equal(ConfigurationFileResultEnum.AmsBisNotFound, worker.Create(null).Result);
        }

        [Fact]
        public void UploadPageAcceptsTheSettingsFileOnlyWithItsPassword()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            try
            {
                using (var zip = new Ionic.Zip.ZipFile())
                {
                    zip.Password = "s3cret";
                    zip.AddEntry(ConfigurationFileWorker.SettingsEntryName, "{}");
                    zip.Save(path);
                }

                var page = new DistributedMobileAccessUploadFilePage(_package, _run.Model, _installer);
                page.Initialize();
                page.ACSSettingFilePath = path;
                page.SettingFilePassword = UtilTests.Secure("wrong");
                Assert.False(page.ValidatePage());

                page.SettingFilePassword = UtilTests.Secure("s3cret");
                Assert.True(page.ValidatePage());
                page.CommitPage();
                Assert.Equal(path, Engine.Variables["ACSSettingFilePath"]);
                Assert.Equal("s3cret", Engine.Variables["SettingFilePassword"]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
