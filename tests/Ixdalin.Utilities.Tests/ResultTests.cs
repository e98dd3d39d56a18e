using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    public class ResultTests
    {
        [Fact]
        public void FromFuncGivesTheValueOrTheCaughtException()
        {
            Assert.Equal(42, Result.FromFunc(() => 42).OrElseThrow());

            var failed = Result.FromFunc<int>(() => throw new IOException("disk"));
            Assert.False(failed.IsOk);
            Assert.Equal("disk", failed.Failure.Message);
        }

        [Fact]
        public async Task FromFuncAsyncGivesTheCaughtExceptionAsTheFailure()
        {
            var failed = await Result.FromFuncAsync<int>(async () =>
            {
                await Task.Yield();
                throw new IOException("disk");
            });
            Assert.False(failed.IsOk);
            Assert.Equal("disk", failed.Failure.Message);
        }

        [Fact]
        public void FromActionCatchesOnlyTheNamedExceptionType()
        {
            var ran = false;
            Assert.True(Result.FromAction(() => ran = true).IsOk);
            Assert.True(ran);

            var failed = Result.FromAction<IOException>(() => throw new FileNotFoundException("gone"));
            Assert.IsType<FileNotFoundException>(failed.Failure);
            Assert.Throws<InvalidOperationException>(() => Result.FromAction<IOException>(() => throw new InvalidOperationException()));
            Assert.Throws<InvalidOperationException>(() => Result.FromFunc<int, IOException>(() => throw new InvalidOperationException()));
        }
    }
}
