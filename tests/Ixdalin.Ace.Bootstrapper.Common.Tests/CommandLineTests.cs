using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Ixdalin.Ace.Bootstrapper.Common.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void KeyValueArgumentsBecomeEngineVariables()
        {
            var run = new EngineRun(LaunchAction.Install, Display.None, "MobileAccessSetup");
            run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Absent;
            run.Engine.Variables["InstallFolder"] = @"C:\Old";

            run.RunSilently(@"InstallFolder=C:\New", "SqlPassword=secret");

            Assert.Equal(@"C:\New", run.Engine.Variables["InstallFolder"]);
            Assert.Equal("secret", run.Engine.Variables["SqlPassword"]);
            Assert.Equal(@"C:\New", run.Model.CommandLineArguments["InstallFolder"]);
            Assert.Contains(@"Using 'InstallFolder' from command line: C:\Old > C:\New", run.Engine.LogLines);
            Assert.Contains("Using 'SqlPassword' from command line: ***** > *****", run.Engine.LogLines);
            Assert.DoesNotContain(run.Engine.LogLines, line => line.Contains("secret"));
        }

        [Fact]
        public void ExcludedPackagesAreNotInstalled()
        {
            var run = new EngineRun(LaunchAction.Install, Display.None, "MobileAccessSetup");
            run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Absent;

            run.RunSilently("exclude=MobileAccessSetup;Other,Third");

            Assert.Equal(new[] { "MobileAccessSetup", "Other", "Third" }, run.Model.InstallStrategy.ExcludePackageIds);
            Assert.Equal(RequestState.None, run.Engine.PlannedStates["MobileAccessSetup"]);
        }

        [Theory]
        [InlineData("NoEqualsSign")]
        [InlineData("Key=")]
        public void MalformedArgumentsAreLoggedAndSkipped(string argument)
        {
            var run = new EngineRun(LaunchAction.Install, Display.None, "MobileAccessSetup");
            run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Absent;

            run.RunSilently(argument);

            Assert.Contains("[ACE] Invalid command line argument: " + argument, run.Engine.LogLines);
            Assert.Empty(run.Model.CommandLineArguments);
            Assert.False(run.Engine.Variables.ContainsKey("Key"));
        }
    }
}
