/*
 * Turns a DateTime into readable text in the current culture, with "today" and "yesterday" wording
 * instead of a date where they apply. The converter parameter picks the date part, the time part
 * or both, matched case-insensitively; any other non-null parameter throws. The clock is
 * injectable so the day comparison can be driven by a fixed time.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public class DateTimeToReadableFormatConverter : IValueConverter
    {
        /// <summary>
        /// Takes the value's Kind so a UTC value is compared with the UTC clock and any other with
        /// the local clock; it can be replaced from within the assembly.
        /// </summary>
        internal Func<DateTimeKind, DateTime> GetDateTimeNow { get; set; } = GetDateTimeNowImpl;

        public static class Parameter
        {
            public const string Date = "date";

            public const string Time = "time";

            public const string DateTime = "datetime";
        }

        private static readonly TimeSpan OneDay = TimeSpan.FromDays(1);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime dateTime;
            if (value is DateTime time)
            {
                dateTime = time;
            }
            else
            {
                return null;
            }

            // Lower-casing makes "Date", "DATE" and "date" equivalent.
            string convertParameter = parameter != null ? parameter.ToString().ToLowerInvariant() : null;

            switch (convertParameter)
            {
                case Parameter.Date:
                    // The binding's culture argument is not used; all formatting follows
                    // CultureInfo.CurrentCulture.
                    return GetDateString(dateTime, CultureInfo.CurrentCulture);

                case Parameter.Time:
                    return GetTimeString(dateTime, CultureInfo.CurrentCulture);

                case Parameter.DateTime:
                // A missing parameter gives the combined date and time text.
                case null:
                    return GetDateTimeString(dateTime, CultureInfo.CurrentCulture);

                default:
                    throw new ArgumentException($"Unknown 'ConverterParameter': {parameter}", nameof(parameter));
            }
        }

        private string GetDateString(DateTime dateTime, CultureInfo culture)
        {
            DateTime now = GetDateTimeNow.Invoke(dateTime.Kind);
            var today = now.Date;
            var dateOnly = dateTime.Date;

            if (today == dateOnly)
            {
                return UiStrings.FrameworkWpf.DateTimeToReadableFormatConverterToday;
            }

            // Compares calendar dates only, so any time yesterday matches; future dates and dates
            // two or more days back fall through to the short date.
            if (today - dateOnly == OneDay)
            {
                return UiStrings.FrameworkWpf.DateTimeToReadableFormatConverterYesterday;
            }

            return dateTime.ToString(culture.DateTimeFormat.ShortDatePattern);
        }

        private string GetTimeString(DateTime dateTime, CultureInfo culture)
        {
            return dateTime.ToString(culture.DateTimeFormat.LongTimePattern);
        }

        private string GetDateTimeString(DateTime dateTime, CultureInfo culture)
        {
            // Joins the two parts with one space, for example the yesterday text followed by the
            // long time.
            return GetDateString(dateTime, culture) + " " + GetTimeString(dateTime, culture);
        }

        private static DateTime GetDateTimeNowImpl(DateTimeKind dateTimeKind)
        {
            // Local and Unspecified values both use the local clock.
            return dateTimeKind == DateTimeKind.Utc ? DateTime.UtcNow : DateTime.Now;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
