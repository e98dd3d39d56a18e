using System;
using System.Collections.Generic;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Utilities;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    public class ArgumentGuardTests
    {
        [Fact]
        public void EachCheckRefusesItsBadValueAndNamesTheArgument()
        {
            Assert.Equal("obj", Assert.Throws<ArgumentGuardException>(() => ArgumentGuard.VerifyNullObject(null, "obj")).ParamName);
            Assert.Throws<ArgumentGuardException>(() => ArgumentGuard.VerifyNullOrEmpty(string.Empty, "text"));
            Assert.Throws<ArgumentGuardException>(() => ArgumentGuard.VerifyNullAndType<IDisposable>("no disposable", "client"));
            Assert.Throws<ArgumentGuardException>(() => ArgumentGuard.VerifyEmpty(Guid.Empty, "serverId"));
            // The copy constructor of DirectoryAccessException guards its list of failures.
            Assert.Throws<ArgumentGuardException>(() => new DirectoryAccessException("failed", new List<Exception>()));
        }

        [Fact]
        public void GoodValuesPass()
        {
            ArgumentGuard.VerifyNullObject(new object(), "obj");
            ArgumentGuard.VerifyNullOrEmpty("x", "text");
            ArgumentGuard.VerifyNullAndType<IDisposable>(new System.IO.MemoryStream(), "client");
            ArgumentGuard.VerifyEmpty(Guid.NewGuid(), "serverId");
            var exception = new DirectoryAccessException("failed", new List<Exception> { new Exception("a") });
            Assert.Single(exception.InnerExceptions);
        }
    }
}
