using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.Frontend.Framework.Wpf.Controls;
using Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl;
using Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat;
using Xunit;

namespace Ixdalin.Frontend.Framework.Wpf.Tests
{
    /// <summary>
    /// Plain input that the controls take from markup or from the user, through their non-WPF parts.
    /// </summary>
    public class ControlInputTests
    {
        [Fact]
        public void PlaceholdersCountReadsThicknessNotationWithSpaces()
        {
            var count = (PlaceholdersCount)new PlaceholdersCountConverter().ConvertFrom(null, CultureInfo.InvariantCulture, "1, 2");

            Assert.Equal(new[] { 1, 2, 1, 2 }, new[] { count.Left, count.Top, count.Right, count.Bottom });
        }

        [Fact]
        public void TwelveInTheTwelveHourFieldKeepsTheAfternoon()
        {
            var framework = typeof(TimeComponentViewModel).Assembly;
            var parser = framework.GetType("Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat.TimeFormatParser");
            var tokens = ((IEnumerable<ITimeFormatToken>)parser.GetMethod("ParseDateTimeFormat")
                .Invoke(null, new object[] { "hh", DateTimeFormatInfo.InvariantInfo })).ToList();
            var value = new DateTime(2026, 12, 13, 15, 30, 0);
            var type = framework.GetType("Ixdalin.Frontend.Framework.Wpf.Controls.TimeComponentViewModelImp`1").MakeGenericType(typeof(DateTime));
            var hour = (TimeComponentViewModel)Activator.CreateInstance(type, tokens[0], (Func<DateTime>)(() => value), (Action<DateTime>)(v => value = v));

            hour.Text = "12";

            Assert.Equal(new DateTime(2026, 12, 13, 12, 30, 0), value);
        }
    }
}
