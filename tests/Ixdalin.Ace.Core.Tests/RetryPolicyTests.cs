using Ixdalin.Ace.Core.Policies;
using Xunit;

namespace Ixdalin.Ace.Core.Tests;

public sealed class RetryPolicyTests
{
    private static RetryPolicy RetryOnTimeout(int maxRetry) =>
        new(maxRetry, new Func<Exception, bool>[] { e => e is TimeoutException }, _ => TimeSpan.Zero);

    [Fact]
    public void Failing_action_is_retried_until_it_succeeds()
    {
        var calls = 0;
        var retries = new List<Exception>();

        RetryOnTimeout(3).Execute(() =>
        {
            if (++calls < 3)
            {
                throw new TimeoutException();
            }
        }, retries.Add, CancellationToken.None);

        Assert.Equal(3, calls);
        Assert.Equal(2, retries.Count);
    }

    [Fact]
    public async Task Async_action_gives_up_after_the_maximum_number_of_retries()
    {
        var calls = 0;

        await Assert.ThrowsAsync<TimeoutException>(() => RetryOnTimeout(2).ExecuteAsync(() =>
        {
            calls++;
            throw new TimeoutException();
        }, null, CancellationToken.None));

        Assert.Equal(3, calls);
    }

    [Fact]
    public void Exception_no_strategy_accepts_is_not_retried()
    {
        var calls = 0;

        Assert.Throws<InvalidOperationException>(() => RetryOnTimeout(-1).Execute(() =>
        {
            calls++;
            throw new InvalidOperationException();
        }, null, CancellationToken.None));

        Assert.Equal(1, calls);
    }
}
