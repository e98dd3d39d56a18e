using Ixdalin.Diagnostics;
using Xunit;

namespace Ixdalin.Frontend.Framework.Wpf.Tests
{
    public class ReentryGuardTests
    {
        [Fact]
        public void ReentryGuardIsActiveOnlyInsideAnOuterGuardOfTheSameTargetAndKey()
        {
            var listBox = new object();
            using (var outer = new ReentryGuard(listBox, "SelectedItems"))
            {
                Assert.False(outer.IsActive);
                using (var inner = new ReentryGuard(listBox, "SelectedItems"))
                {
                    Assert.True(inner.IsActive);
                }

                using (var other = new ReentryGuard(new object(), "SelectedItems"))
                {
                    Assert.False(other.IsActive);
                }

                using (var stillInside = new ReentryGuard(listBox, "SelectedItems"))
                {
                    Assert.True(stillInside.IsActive);
                }
            }

            using (var after = new ReentryGuard(listBox, "SelectedItems"))
            {
                Assert.False(after.IsActive);
            }
        }
    }
}
