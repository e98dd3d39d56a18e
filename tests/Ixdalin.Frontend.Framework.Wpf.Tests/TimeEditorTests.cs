using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ixdalin.Frontend.Framework.Wpf.Controls;
using Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat;
using Ixdalin.Vms.Shared.Infrastructure.Timers;
using Xunit;

namespace Ixdalin.Frontend.Framework.Wpf.Tests
{
    /// <summary>
    /// The parts of TimeEditor that need no WPF: the format parser that splits a value into components, the
    /// component view models that its text boxes edit, and its layout timer. The parser and the component class
    /// are internal; they are reached by reflection, since Mono cannot read the assembly's friend list (its
    /// ThemeInfo attribute is a WPF type).
    /// </summary>
    public class TimeEditorTests
    {
        private static readonly Assembly Framework = typeof(TimeComponentViewModel).Assembly;

        private static List<ITimeFormatToken> Parse(string method, params object[] arguments)
        {
            var parser = Framework.GetType("Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat.TimeFormatParser");
            return ((IEnumerable<ITimeFormatToken>)parser.GetMethod(method).Invoke(null, arguments)).ToList();
        }

        private static List<ITimeFormatToken> ParseDateTime(string format)
        {
            return Parse("ParseDateTimeFormat", format, DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Built as TimeEditor.CreateChild builds it: the token with a getter and a setter of the editor's value.
        /// </summary>
        private static TimeComponentViewModel Component(ITimeFormatToken token, Func<DateTime> get, Action<DateTime> set)
        {
            var type = Framework.GetType("Ixdalin.Frontend.Framework.Wpf.Controls.TimeComponentViewModelImp`1").MakeGenericType(typeof(DateTime));
            return (TimeComponentViewModel)Activator.CreateInstance(type, token, get, set);
        }

        [Fact]
        public void DateTimeFormatSplitsIntoEditableComponentsAndLiterals()
        {
            var tokens = ParseDateTime("yyyy-MM-dd HH:mm");

            Assert.Equal("Year Static Month Static Day Static Hour Static Minute", string.Join(" ", tokens.Select(t => t.Component)));
            Assert.Equal("-", ((TimeFormatLiteral)tokens[1]).Value);
        }

        [Fact]
        public void ComponentShowsEditsAndStepsItsPartOfTheValue()
        {
            var value = new DateTime(2026, 12, 13, 9, 5, 0);
            var tokens = ParseDateTime("HH:mm");
            var hour = Component(tokens[0], () => value, v => value = v);
            var minute = Component(tokens[2], () => value, v => value = v);

            Assert.Equal("09", hour.Text);
            hour.Text = "17";
            minute.IncrementCommand.Execute(-10);

            Assert.Equal(new DateTime(2026, 12, 13, 16, 55, 0), value);
        }

        [Fact]
        public void TextThatIsNoValueLeavesTheValueAlone()
        {
            var value = new DateTime(2026, 12, 13, 9, 5, 0);
            var tokens = ParseDateTime("HH");
            var hour = Component(tokens[0], () => value, v => value = v);

            hour.Text = "x";

            Assert.Equal(new DateTime(2026, 12, 13, 9, 5, 0), value);
        }

        [Fact]
        public void TimeSpanStandardFormatExpandsToDaysToSeconds()
        {
            var components = Parse("ParseTimeSpanFormat", "c").Select(t => t.Component).Where(c => c != TimeComponentId.Static);

            Assert.Equal("Day Hour Minute Second", string.Join(" ", components.Take(4)));
        }

        [Fact]
        public void LayoutTimerStartsStoppedAndFiresOnceAfterChange()
        {
            var ticks = 0;
            using (var fired = new ManualResetEventSlim())
            using (var timer = new SystemThreadingTimer(s => { Interlocked.Increment(ref ticks); fired.Set(); }))
            {
                Assert.False(fired.Wait(100));

                timer.Change(10, -1);

                Assert.True(fired.Wait(2000));
                Thread.Sleep(100);
                Assert.Equal(1, ticks);
            }
        }
    }
}
