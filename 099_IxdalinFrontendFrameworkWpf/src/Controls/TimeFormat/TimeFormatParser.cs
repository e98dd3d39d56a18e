namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using static TimeFormatTokenSpecifications;

    /// <summary>
    /// Parses custom and specific DateTime and TimeSpan formats.
    /// </summary>
    /// <remarks>
    /// As of framework .Net 4.0, no custom date time or time span parsers based on a format string are available.
    /// This class provides a parser that can be used to parse given input against a specified format, i.e.,
    /// it creates a number of <see cref="ITimeFormatToken"/> objects in accord with the provided input and format.
    /// </remarks>
    internal class TimeFormatParser
    {
        internal enum TokenType
        {
            ValueSpecifier,
            Literal
        }

        /// <summary>
        /// Value specifier characters in a DateTime custom format string that represent a time value and should not be handled as a literal text.
        /// </summary>
        private static readonly char[] DateTimeValueSpecifiers = DateTimeSpecs.Select(spec => spec.FormatChar).ToArray();

        /// <summary>
        /// Value specifier characters in a TimeSpan custom format string that represent a time value and should not be handled as a literal text.
        /// </summary>
        private static readonly char[] TimeSpanValueSpecifiers = TimeSpanSpecs.Select(spec => spec.FormatChar).ToArray();

        /// <summary>
        /// Mapping of standard DateTime format specifiers to the corresponding format pattern that will be retrieved from the given <see cref="DateTimeFormatInfo"/> object.
        /// </summary>
        private static readonly IDictionary<char, Func<DateTimeFormatInfo, string>> StandardDateTimeFormatExpansions = new Dictionary<char, Func<DateTimeFormatInfo, string>>
        {
            { 'd', info => info.ShortDatePattern },
            { 'D', info => info.LongDatePattern },
            { 'f', info => info.LongDatePattern + GetDateTimeSpacer(info) + info.ShortTimePattern },
            { 'F', info => info.LongDatePattern + GetDateTimeSpacer(info) + info.LongTimePattern },
            { 'g', info => info.ShortDatePattern + GetDateTimeSpacer(info) + info.ShortTimePattern },
            { 'G', info => info.ShortDatePattern + GetDateTimeSpacer(info) + info.LongTimePattern },
            { 'm', info => info.MonthDayPattern },
            { 'M', info => info.MonthDayPattern },
            { 'r', info => info.RFC1123Pattern },
            { 'o', info => "" },
            { 'O', info => "" },
            { 'R', info => info.RFC1123Pattern },
            { 's', info => info.SortableDateTimePattern },
            { 't', info => info.ShortTimePattern },
            { 'T', info => info.LongTimePattern },
            { 'u', info => info.UniversalSortableDateTimePattern },
            { 'U', info => "" },
            { 'y', info => info.YearMonthPattern },
            { 'Y', info => info.YearMonthPattern }
        };

        /// <summary>
        /// Mapping of standard TimeSpan format specifiers to the corresponding custom format string.
        /// </summary>
        /// <remarks>According to the official documentation <a href="http://msdn.microsoft.com/en-us/library/system.timespan.toString.aspx"/>Standard TimeSpan and Custom TimeSpan formats</a>
        /// these formats do not vary with regional and national settings. As a consequence we for instance explicitly use <see cref="CultureInfo.CurrentUICulture"/> for all decimal
        /// separators in each predefined format string.</remarks>
        private static readonly IDictionary<char, string> StandardTimeSpanFormatExpansions = new Dictionary<char, string>
        {
            { 't', "d'.'hh':'mm':'ss'" + CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator + "'FFFFFFF" },
            { 'c', "d'.'hh':'mm':'ss'" + CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator + "'FFFFFFF" },
            { 'g', "d':'h':'mm':'ss'" + CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator + "'FFFFFFF" },
            { 'G', "d':'hh':'mm':'ss'" + CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator + "'fffffff" }
        };

        /// <summary>
        /// Parses a DateTime custom format and converts it to an array of <see cref="ITimeFormatToken"/> objects.
        /// </summary>
        /// <param name="input">Input to parse.</param>
        /// <param name="formatInfo">Culture related format info against which to write and read time values.</param>
        /// <returns>Data items that can be used to write and read time values yielding DateTime values with respect to the parsed format.</returns>
        public static IEnumerable<ITimeFormatToken> ParseDateTimeFormat(string input, DateTimeFormatInfo formatInfo)
        {
            // Only a single-character input is a standard format; longer inputs are treated as
            // custom patterns, so "dd" stays a day token rather than the short date pattern.
            Func<DateTimeFormatInfo, string> specToFormatFunc;
            // The null-conditional keeps a null input out of the lookup, but Tokenize then builds
            // a StringIterator over null, whose Eos reads input.Length.
            if (input?.Length == 1 && StandardDateTimeFormatExpansions.TryGetValue(input[0], out specToFormatFunc))
            {
                // The expanded pattern comes from the given format info, so culture separators and
                // order are fixed before tokenizing.
                input = specToFormatFunc(formatInfo);
            }

            // ToArray makes the lazy Tokenize iterator run once, here, so callers can enumerate
            // the result repeatedly without re-parsing.
            return Tokenize(input, DateTimeValueSpecifiers, formatInfo).Select<(TokenType Type, string Value), ITimeFormatToken>(token =>
            {
                if (token.Type == TokenType.Literal)
                {
                    return new TimeFormatLiteral(token.Value);
                }

                // First cannot fail here, because Tokenize only yields value tokens whose first
                // character was found in DateTimeValueSpecifiers, which is built from
                // DateTimeSpecs.
                return new TimeFormatToken<DateTime>(
                           DateTimeSpecs.First(s => s.FormatChar == token.Value[0]),
                           token.Value, 
                           (t, fmt) => t.ToString(fmt, formatInfo));
            }).ToArray();
        }

        /// <summary>
        /// Parses a TimeSpan custom format and converts it to an array of <see cref="ITimeFormatToken"/> objects.
        /// </summary>
        /// <param name="input">Input to parse.</param>
        /// <returns>Data items that can be used to write and read time values yielding TimeSpan values with respect to the parsed format.</returns>
        public static IEnumerable<ITimeFormatToken> ParseTimeSpanFormat(string input)
        {
            string specToFormatFunc;
            // Same single-character rule as for DateTime; e.g. "c" expands to
            // "d'.'hh':'mm':'ss'.'FFFFFFF" when the decimal separator is ".".
            if (input?.Length == 1 && StandardTimeSpanFormatExpansions.TryGetValue(input[0], out specToFormatFunc))
            {
                input = specToFormatFunc;
            }

            // No format info is passed, so ':' and '/' stay plain literal characters instead of
            // being replaced by culture separators.
            return Tokenize(input, TimeSpanValueSpecifiers).Select<(TokenType Type, string Value), ITimeFormatToken>(token =>
            {
                if (token.Type == TokenType.Literal)
                {
                    return new TimeFormatLiteral(token.Value);
                }

                // TimeSpan formatting takes no format provider here, unlike the DateTime path.
                return new TimeFormatToken<TimeSpan>(
                       TimeSpanSpecs.First(s => s.FormatChar == token.Value[0]),
                       token.Value,
                       (t, fmt) => t.ToString(fmt));
            }).ToArray();
        }

        /// <summary>
        /// Splits input in tokens and parses tokens that specify a time value.
        /// </summary>
        /// <remarks>Note that according to Microsoft's official documentation <a
        /// href="http://msdn.microsoft.com/en-us/library/system.globalization.datetimeformatinfo.aspx"/>
        /// members of <see cref="DateTimeFormatInfo"/> which return predefined date and time patterns provide read-only
        /// patterns. Those properties can for instance be used to initialize the DateTime.ToString method.</remarks>
        /// <param name="input">Input to tokenize.</param>
        /// <param name="valueSpecifiers">Characters that act as a value specifier.</param>
        /// <param name="formatInfo">Culture related format info against which to write and read time values.</param>
        /// <returns>IEnumerable of key value pairs of which the key defines the type of token and the value represents its string value.</returns>
        private static IEnumerable<(TokenType Type, string Value)> Tokenize(string input, char[] valueSpecifiers, DateTimeFormatInfo formatInfo = null)
        {
            // Tokenize is an iterator, so nothing here runs until the result is enumerated.
            var ch = new StringIterator(input);

            var literal = "";

            while (!ch.Eos)
            {
                // The char default (0) doubles as "not a specifier", so a specifier set must never
                // contain '\0'.
                var valueSpecifierChar = valueSpecifiers.FirstOrDefault(c => c == ch.Next);
                if (valueSpecifierChar != 0)
                {
                    // If there has been any literal text in front of a spec, it must be yielded...
                    if (literal.Length > 0)
                    {
                        yield return (TokenType.Literal, literal); literal = "";
                    }

                    // ... before the spec groups are yielded.
                    var spec = "";
                    // Groups only a run of the same character, so "hhmm" gives "hh" then "mm", and
                    // "Hh" gives two separate tokens.
                    while (ch.Next == valueSpecifierChar)
                    {
                        spec += ch.Next;
                        ch.Proceed();
                    }

                    yield return (TokenType.ValueSpecifier, spec);
                }
                else if (ch.Next == '"' || ch.Next == '\'')
                {
                    // Apply quotation rules...
                    var quote = ch.Next;
                    // Collects characters up to the matching quote of the same kind; an
                    // unterminated quote consumes the rest of the input as literal text.
                    while (ch.Proceed() && ch.Next != quote)
                    {
                        literal += ch.Next;
                    }
                    // Steps past the closing quote; at end of input this only moves the position
                    // further past Eos, which stays true.
                    ch.Proceed();
                }
                else if (ch.Next == '\\')
                {
                    // Apply escape rules...
                    if (ch.Proceed())
                    {
                        // The escaped character is taken literally even if it is a value specifier
                        // or quote; a trailing lone backslash is dropped.
                        literal += ch.Next;
                        ch.Proceed();
                    }
                }
                else if (ch.Next == '%')
                {
                    // Ignore & toss out...
                    ch.Proceed();
                }
                else if (ch.Next == ':' && formatInfo != null)
                {
                    // Mirrors DateTime.ToString, where ':' means the culture time separator, so
                    // rendered literals match formatted values.
                    literal += formatInfo.TimeSeparator;
                    ch.Proceed();
                }
                else if (ch.Next == '/' && formatInfo != null)
                {
                    // Likewise '/' stands for the culture date separator, e.g. "." for a German
                    // culture.
                    literal += formatInfo.DateSeparator;
                    ch.Proceed();
                }
                else
                {
                    literal += ch.Next;
                    ch.Proceed();
                }
            }

            // Flushes trailing literal text; literal text before a specifier is flushed inside the
            // loop.
            if (literal.Length > 0)
            {
                yield return (TokenType.Literal, literal);
            }
        }

        /// <summary>
        /// Tries to parse the date and time pattern given by the specified format info and extract the time spacer,
        /// which is used to render a combined date and time string.
        /// </summary>
        /// <param name="formatInfo">Pattern definitions and culture related format settings, used to resolve the pattern spacer.</param>
        /// <returns>Combined date and time pattern definition.</returns>
        private static string GetDateTimeSpacer(DateTimeFormatInfo formatInfo)
        {
            // Cuts the long date part off the front of the full pattern and removes the long time
            // part, leaving what sits between them; e.g. "dddd, MMMM d, yyyy h:mm:ss tt" gives "
            // ". This assumes the full pattern starts with the long date pattern.
            return formatInfo.FullDateTimePattern
                             .Remove(0, formatInfo.LongDatePattern.Length)
                             .Replace(formatInfo.LongTimePattern, string.Empty);
        }
    }
}
