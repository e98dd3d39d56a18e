using System;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    public class ReflectionTests
    {
        private abstract class AbstractDisposable : IDisposable
        {
            public abstract void Dispose();
        }

        [Fact]
        public void AnAbstractClassOfAnotherAssemblyImplementsItsInterface()
        {
            Assert.True(Reflection.Reflection.ImplementsInterface(typeof(AbstractDisposable), typeof(IDisposable)));
            Assert.False(Reflection.Reflection.ImplementsInterface(typeof(ReflectionTests), typeof(IDisposable)));
        }
    }
}
