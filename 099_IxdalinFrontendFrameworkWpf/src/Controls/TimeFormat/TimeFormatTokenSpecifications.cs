namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Ixdalin.Utilities;

    /// <summary>
    /// This static class captures all details regarding specification parsing for DateTime and TimeSpan custom format strings.
    /// </summary>
    /// <remarks>
    /// Notes regarding cultural settings:
    ///  - the 12-hour clock is used (that is, when using culture 'de', all AM/PM designators are empty; in culture 'en-US'
    ///  they are set to 'AM' and 'PM')
    /// </remarks>
    internal static class TimeFormatTokenSpecifications
    {
        /// <summary>
        /// Returns null for blank input, so callers fall back to the current or a default component
        /// value.
        /// </summary>
        private static int? ToNumber(string s, IList<string> literals1 = null, IList<string> literals2 = null)
        {
            // throws a format exception in the following cases:
            // i) neither a number (1-based index wrt. culture literals) or a culture literal (1-based index)

            // something like e.g., "MMM"; valid input strings must either be numbers or month name literals, e.g., Dezember
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }

            var literals = new[] { literals1, literals2 }.Where(x => x != null).ToList();
            try
            {
                // Numeric text wins over names, so "12" is month 12 even when a month name table
                // is given.
                return Convert.ToInt32(s);
            }
            catch (Exception ex) when (!ExceptionHandler.IsCritical(ex) && literals.Count > 0)
            {
                foreach (var literal in literals)
                {
                    // Empty entries are skipped so a blank name never matches; MonthNames holds 13
                    // entries with an empty last one.
                    var index = literal.ToList().FindIndex(_ => _.Equals(s, StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(_));
                    if (index >= 0)
                    {
                        // One-based, so the name at index 0 maps to month 1.
                        return index + 1;
                    }
                }

                // Neither a number nor a known name: a plain FormatException without the original
                // conversion error.
                throw new FormatException();
            }
        }

        private static int ToAmPmOffset(string s, DateTimeFormatInfo formatInfo)
        {
            // expect either one character of literal 'first char of AM/PM designator' or full literal of AM/PM designator
            if (!string.IsNullOrEmpty(s))
            {
                var cmp = StringComparison.CurrentCultureIgnoreCase;
                // Matches either the full designator or just its first letter, so "p" reads as PM;
                // AM is checked first, so designators sharing a first letter resolve to AM. An
                // empty designator makes First throw.
                if (s.Equals(formatInfo.AMDesignator, cmp) || s[0].ToString().Equals(formatInfo.AMDesignator.First().ToString(), cmp))
                {
                    return 0;
                }

                if (s.Equals(formatInfo.PMDesignator, cmp) || s[0].ToString().Equals(formatInfo.PMDesignator.First().ToString(), cmp))
                {
                    return 12;
                }
            }

            throw new FormatException();
        }

        /// <summary>
        /// Mapping of all DateTime custom format specifiers to the corresponding format tokens specifying the essential behavior.
        /// For each format character the logic for parsing values is defined, as well as the logic for changing time components
        /// by certain delta values.
        /// </summary>
        public static readonly IReadOnlyCollection<TimeFormatTokenSpec<DateTime>> DateTimeSpecs = new[]
        {
            new TimeFormatTokenSpec<DateTime>( // Year
                'y',
                TimeComponentId.Year,
                (t, s, fi) => new DateTime(ToNumber(s) ?? t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.Kind),
                (t, d) => t.AddYears(d)),
            new TimeFormatTokenSpec<DateTime>(
                'M',
                TimeComponentId.Month,
                (t, x, fi) => new DateTime(t.Year, ToNumber(x, fi.AbbreviatedMonthNames, fi.MonthNames) ?? 1, t.Day, t.Hour, t.Minute, t.Second, t.Kind),
                (t, d) => t.AddMonths(d)),
            new TimeFormatTokenSpec<DateTime>(
                'd',
                TimeComponentId.Day,
                (t, s, fi) => new DateTime(t.Year, t.Month, ToNumber(s) ?? 1, t.Hour, t.Minute, t.Second, t.Kind),
                (t, d) => t.AddDays(d)),
            new TimeFormatTokenSpec<DateTime>(
                'h',
                TimeComponentId.Hour,
                (t, s, fi) =>
                {
                    // converts input to fit 12-hour clock, for instance 7 PM would return 19
                    var hourOffset = t.Hour >= 12 ? 12 : 0;
                    // Keeps the current half of the day: typing "7" while the value is 15:00 gives
                    // 19:00. A blank hour yields 0 because the null falls through to
                    // GetValueOrDefault.
                    var hour = ToNumber(s) == null ? (int?)null : (ToNumber(s) == 12 ? hourOffset : hourOffset + ToNumber(s));
                    // "12" maps to the start of the current half of the day (12 or 0); mod 24 wraps
                    // larger sums, other values above 23 still throw.
                    return new DateTime(t.Year, t.Month, t.Day, hour.GetValueOrDefault() % 24, t.Minute, t.Second, t.Kind);
                },
                (t, d) => t.AddHours(d)),
            new TimeFormatTokenSpec<DateTime>(
                'H',
                TimeComponentId.Hour,
                (t, s, fi) => new DateTime(t.Year, t.Month, t.Day, ToNumber(s).GetValueOrDefault(), t.Minute, t.Second, t.Kind),
                (t, d) => t.AddHours(d)),
            new TimeFormatTokenSpec<DateTime>(
                'm',
                TimeComponentId.Minute,
                (t, s, fi) => new DateTime(t.Year, t.Month, t.Day, t.Hour, ToNumber(s).GetValueOrDefault(), t.Second, t.Kind),
                (t, d) => t.AddMinutes(d)),
            new TimeFormatTokenSpec<DateTime>(
                's',
                TimeComponentId.Second,
                (t, s, fi) => new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, ToNumber(s).GetValueOrDefault(), t.Kind),
                (t, d) => t.AddSeconds(d)),
            new TimeFormatTokenSpec<DateTime>(
                't',
                TimeComponentId.AmPm,
                (t, s, fi) => new DateTime(t.Year, t.Month, t.Day, (t.Hour % 12) + ToAmPmOffset(s, fi), t.Minute, t.Second, t.Kind),
                (t, d) => t.AddHours(t.Hour >= 12 ? -12 : 12)),
            new TimeFormatTokenSpec<DateTime>('f'),
            new TimeFormatTokenSpec<DateTime>('F'),
            new TimeFormatTokenSpec<DateTime>('g'),
            new TimeFormatTokenSpec<DateTime>('K'),
            new TimeFormatTokenSpec<DateTime>('z')
        };

        /// <summary>
        /// Mapping of all TimeSpan custom format specifiers to the corresponding format tokens specifying the essential behavior.
        /// For each format character the logic for parsing values is defined, as well as the logic for changing time components
        /// by certain delta values.
        /// </summary>
        public static readonly IReadOnlyCollection<TimeFormatTokenSpec<TimeSpan>> TimeSpanSpecs = new[]
        {
            new TimeFormatTokenSpec<TimeSpan>(
                'd',
                TimeComponentId.Day,
                (t, s, fi) => new TimeSpan(ToNumber(s).GetValueOrDefault(), t.Hours, t.Minutes, t.Seconds),
                (t, d) => t.Add(TimeSpan.FromDays(d))),
            new TimeFormatTokenSpec<TimeSpan>(
                'h',
                TimeComponentId.Hour,
                (t, s, fi) => new TimeSpan(t.Days, ToNumber(s).GetValueOrDefault(), t.Minutes, t.Seconds),
                (t, d) => t.Add(TimeSpan.FromHours(d))),
            new TimeFormatTokenSpec<TimeSpan>(
                'm',
                TimeComponentId.Minute,
                (t, s, fi) => new TimeSpan(t.Days, t.Hours, ToNumber(s).GetValueOrDefault(), t.Seconds),
                (t, d) => t.Add(TimeSpan.FromMinutes(d))),
            new TimeFormatTokenSpec<TimeSpan>(
                's',
                TimeComponentId.Second,
                (t, s, fi) => new TimeSpan(t.Days, t.Hours, t.Minutes, ToNumber(s).GetValueOrDefault()),
                (t, d) => t.Add(TimeSpan.FromSeconds(d))),
            new TimeFormatTokenSpec<TimeSpan>('f'),
            new TimeFormatTokenSpec<TimeSpan>('F')
        };
    }
}
