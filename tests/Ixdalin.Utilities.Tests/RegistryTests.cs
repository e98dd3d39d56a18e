using System;
using Ixdalin.Utilities.Facades;
using Microsoft.Win32;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    // Under Mono the registry is Mono's file-backed one (~/.mono/registry).
    public class RegistryTests
    {
        [Fact]
        public void ValuesWrittenThroughTheFacadeAreReadBackAndMissingOnesGiveTheDefault()
        {
            var path = @"Software\IxdalinUtilitiesTests-" + Guid.NewGuid().ToString("N");
            // The root stays open: it is the process-wide CurrentUser key.
            var root = new RegistryKeyFacade(Registry.CurrentUser);
            using (var key = root.CreateSubKey(path))
            {
                key.SetValue("Server", "127.0.0.1");
                key.SetValue("Names", new[] { "a", "b" });
                Assert.Equal("127.0.0.1", key.GetValue<string>("Server"));
                Assert.Equal(new[] { "a", "b" }, key.GetValue<string[]>("Names"));
                // A value of another kind than asked for gives the default.
                Assert.Null(key.GetValue<string[]>("Server"));
                Assert.Null(root.OpenSubKey(path + @"\missing"));
            }

            using (var key = Registry.CurrentUser.CreateSubKey(path))
            {
                key.SetValue("Port", 6792, RegistryValueKind.DWord);
            }

            Assert.Equal(6792, IxdalinRegistry.GetValue(Registry.CurrentUser, path, "Port", 1));
            Assert.Equal(1, IxdalinRegistry.GetValue(Registry.CurrentUser, path, "NoSuchValue", 1));
            Registry.CurrentUser.DeleteSubKeyTree(path);
        }

        [Fact]
        public void NumbersWrittenThroughTheFacadeAreReadBack()
        {
            var path = @"Software\IxdalinUtilitiesNumberTests-" + Guid.NewGuid().ToString("N");
            using (var key = new RegistryKeyFacade(Registry.CurrentUser).CreateSubKey(path))
            {
                key.SetValue("Retries", 3);
                key.SetValue("Timeout", 30000u);
                Assert.Equal(3, key.GetValue<int>("Retries"));
                Assert.Equal(30000u, key.GetValue<uint>("Timeout"));
            }

            Registry.CurrentUser.DeleteSubKeyTree(path);
        }
    }
}
