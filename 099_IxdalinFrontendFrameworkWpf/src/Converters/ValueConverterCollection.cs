/*
 * Chains the IValueConverter instances held in the list into one one-way converter. Convert feeds
 * the value through each converter in list order, so the output of one becomes the input of the
 * next. Per-converter parameters are stored by position through ConverterParameter1 to
 * ConverterParameter5. They may contain placeholders %1 to %9, filled from the binding's own
 * ConverterParameter after it is split into arguments. Only the last converter receives the real
 * target type, and ConvertBack throws NotSupportedException.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Data;

	/// <summary>
    /// Represents a collection of value converters.
    /// </summary>
    public class ValueConverterCollection : List<IValueConverter>, IValueConverter
    {
        /// <summary>
        /// Placeholders take a single digit 1-9, so in "%10" only "%1" matches and the "0" stays as
        /// text.
        /// </summary>
        private static readonly Regex PlaceholderRegex = new Regex(@"%([1-9])");
        /// <summary>
        /// Matches a parameter that is nothing but one placeholder, so the argument object itself
        /// is substituted instead of its string form.
        /// </summary>
        private static readonly Regex SinglePlaceholderRegex = new Regex(@"^%([1-9])$");

        /// <summary>
        /// Indexed parallel to the converters, and unset positions hold null.
        /// </summary>
        private readonly List<object> converterParameters = new List<object>();

        /// <summary>
        /// Gets or sets the separator used to split the string parameters.
        /// Default value is '|'.
        /// </summary>
        public char ParametersSeparator { get; set; } = '|';

        /// <summary>
        /// Gets or sets the parameter of the first <see cref="IValueConverter"/>.
        /// </summary>
        public object ConverterParameter1
        {
            get
            {
                return GetConverterParameter(0);
            }

            set
            {
                SetConverterParameter(0, value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter of the second <see cref="IValueConverter"/>.
        /// </summary>
        public object ConverterParameter2
        {
            get
            {
                return GetConverterParameter(1);
            }

            set
            {
                SetConverterParameter(1, value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter of the third <see cref="IValueConverter"/>.
        /// </summary>
        public object ConverterParameter3
        {
            get
            {
                return GetConverterParameter(2);
            }

            set
            {
                SetConverterParameter(2, value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter of the fourth <see cref="IValueConverter"/>.
        /// </summary>
        public object ConverterParameter4
        {
            get
            {
                return GetConverterParameter(3);
            }

            set
            {
                SetConverterParameter(3, value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter of the fifth <see cref="IValueConverter"/>.
        /// </summary>
        public object ConverterParameter5
        {
            get
            {
                return GetConverterParameter(4);
            }

            set
            {
                SetConverterParameter(4, value);
            }
        }

        /// <inheritdoc/>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object[] values = null;

            if (parameter is string s)
            {
                // A string parameter is split into arguments, so "a|b" gives "a" and "b". A
                // separator of '\0' turns splitting off and keeps the whole string as one
                // argument.
                values = (ParametersSeparator != default(char)) ? s.Split(this.ParametersSeparator).Cast<object>().ToArray() : new object[] { s };
            }
            else
            {
                // Other collections are expanded into arguments, while null or a single object
                // becomes a one-element array.
                values = (parameter as IEnumerable)?.Cast<object>().ToArray() ?? new[] { parameter };
            }

            for (int i = 0; i < this.Count; i++)
            {
                object innerParameter = ReplacePlaceholders(GetConverterParameter(i), values);
                // Intermediate converters get a null target type because only the last result has
                // to match the binding target.
                Type innerTargetType = (i == this.Count - 1) ? targetType : null;

                // With no converters in the list, the input value is returned unchanged.
                value = this[i].Convert(value, innerTargetType, innerParameter, culture);
            }

            return value;
        }

        /// <inheritdoc/>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private object GetConverterParameter(int index)
        {
            // Out-of-range positions read as null, so converters past the fifth, or converters
            // whose parameter was never set, get no parameter.
            return (index < 0 || index >= this.converterParameters.Count) ? null : this.converterParameters[index];
        }

        private void SetConverterParameter(int index, object value)
        {
            // Pads with nulls so that ConverterParameter3 can be set before ConverterParameter1.
            while (this.converterParameters.Count <= index)
            {
                this.converterParameters.Add(null);
            }

            this.converterParameters[index] = value;
        }

        private static object ReplacePlaceholders(object param, object[] values)
        {
            // Non-string and empty parameters are passed through untouched.
            if (!(param is string s) || string.IsNullOrEmpty(s))
            {
                return param;
            }

            Match simpleMatch = SinglePlaceholderRegex.Match(s);

            if (simpleMatch.Success)
            {
                // With parameter "%2" and arguments "a" and 5, the int 5 itself is returned, and a
                // missing argument gives null.
                int argIndex = int.Parse(simpleMatch.Groups[1].Value) - 1;
                return values?.ElementAtOrDefault(argIndex);
            }
            else
            {
                // Each placeholder in a longer string is replaced by its argument's text, so
                // "x=%1;y=%2" with arguments "3" and "4" becomes "x=3;y=4".
                return PlaceholderRegex.Replace(s, (Match match) =>
                {
                    int argIndex = int.Parse(match.Groups[1].Value) - 1;
                    return values?.ElementAtOrDefault(argIndex)?.ToString();
                });
            }
        }
    }
}
