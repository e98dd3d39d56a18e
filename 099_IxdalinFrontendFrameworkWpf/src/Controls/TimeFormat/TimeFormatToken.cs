namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
    using Ixdalin.Utilities;
    using System;

    /// <summary>
    /// Represents a single custom format specifier (i.e. a token).
    /// </summary>
    /// <typeparam name="T">Type of the time value the format string is used for.</typeparam>
    internal class TimeFormatToken<T> : ITimeFormatToken
    {
        /// <summary>
        /// Gets the time format token spec.
        /// </summary>
        public TimeFormatTokenSpec<T> Spec { get; }

        /// <summary>
        /// Functional method which is able to render the time value according to the culture specific format
        /// of a single component.
        /// </summary>
        private readonly Func<T, string, string> timeValueToStringFunc;

        /// <summary>
        /// Gets the component this spec is related to.
        /// </summary>
        public TimeComponentId Component => this.Spec.Component;

        /// <summary>
        /// Gets the culture specific format string used to render a time value.
        /// </summary>
        public string FormatValue { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeFormatToken{T}"/> class.
        /// </summary>
        /// <param name="spec">The spec defining the format character, read/write behavior and apply value functor.</param>
        /// <param name="formatValue">The format string for culture related date and time value rendering.</param>
        internal TimeFormatToken(
            TimeFormatTokenSpec<T> spec,
            string formatValue,
            Func<T, string, string> timeValueToStringFunc)
        {
            this.Spec = spec;
            this.FormatValue = formatValue;
            // Only the render function is checked; a null spec would fail later when Component is
            // read.
            this.timeValueToStringFunc = timeValueToStringFunc ?? throw new ArgumentNullException(nameof(timeValueToStringFunc));
        }

        /// <summary>
        /// Renders a time value to string using the culture specific format string defined by specific spec.
        /// </summary>
        /// <param name="t">Time value to be converted to string.</param>
        /// <returns>Culture culture specific representation of a single component value.</returns>
        /// <remarks>
        /// The general idea is to extract a single component from a time value and to retrieve its string representation.
        /// For instance, given the components hour, minute, and day of a date time value (year, month, and seconds are ignored)
        /// and the separator characters ":" and "/", resulting in "hh:mm/dd", one would get renderings like "09:20/12" separately for hour,
        /// minute and day. In combination those renderings represent a date time value. Time components that are not specified
        /// with a token specifier are ignored. Please note that since the framework requires the same number of format specifier chars
        /// as number specifiers as part of the given format string, i.e. "x" yields "1" whereas "xx" yields "01", we manually prepend
        /// the '%' with respect to the format specifier in the case the length is equal to one.
        /// </remarks>
        public string GetString(T t)
        {
            // A single-character custom format such as "d" would be read as a standard format ("d"
            // = short date); the "%" prefix forces the custom meaning, so "%d" yields "1" and "dd"
            // yields "01".
            var prefix = (this.FormatValue?.Length == 1) ? "%" : "";
            return this.timeValueToStringFunc(t, prefix + this.FormatValue);
        }
    }
}
