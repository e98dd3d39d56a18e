using Ixdalin.Utilities.LicenseKeyChecker.Implementations;
using Xunit;

namespace Ixdalin.Utilities.LicenseKeyChecker.Tests
{
    public class LicenseKeyCheckerTests
    {
        [Theory]
        [InlineData("NO-SEPARATOR-HERE-ZZZZ")]
        [InlineData("nodash")]
        [InlineData("")]
        public void KeyThatDoesNotMatchIsRefused(string key)
        {
            using (var checker = new ProgIdLicenseKeyChecker())
                Assert.False(checker.CheckLicenseKey(key));
        }

        [Fact]
        public void NullKeyIsRefusedWithoutThrowing()
        {
            using (var checker = new SimpleLicenseKeyChecker())
                Assert.False(checker.CheckLicenseKey(null));
        }

        [Fact]
        public void UnknownProgIdIsRefusedBeforeTheKeyIsChecked()
        {
            using (var checker = new ProgIdLicenseKeyChecker())
            {
                Assert.False(checker.CheckProgId("NotAProgram"));
                Assert.True(checker.CheckProgId("OPC"));
                Assert.False(checker.CheckProgIdAndLicenseKey("NotAProgram", "A-B"));
            }
        }
    }
}
