using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Tests
{
    public class AssemblyResolverTests
    {
        [Fact]
        public void A_Systems_Designer_built_from_this_repo_is_found_installed_and_compatible()
        {
            // the installation as the installer leaves it: InstallPath in HKCU, the program in "Safety Systems Designer/Bin"
            var installPath = Path.Combine(Path.GetTempPath(), "ssd-install-" + Guid.NewGuid().ToString("N"));
            var bin = Directory.CreateDirectory(Path.Combine(installPath, "Safety Systems Designer", "Bin")).FullName;
            foreach (var exe in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Ixdalin.ST.SystemsDesigner*.exe"))
            {
                File.Copy(exe, Path.Combine(bin, Path.GetFileName(exe)));
            }

            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Ixdalin\SystemsDesigner"))
            {
                key.SetValue("InstallPath", installPath);
            }

            try
            {
                Assert.True(AssemblyResolver.IsSsdInstalled());
                Assert.True(AssemblyResolver.IsSsdVersionCompatible());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Ixdalin\SystemsDesigner");
                Directory.Delete(installPath, true);
            }
        }
    }
}
