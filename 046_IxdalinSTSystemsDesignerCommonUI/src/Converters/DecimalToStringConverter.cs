using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
	/// <summary>
	/// A converter implementation for binding decimal to string with possible loss of precision.
	/// Allows to type decimal values like 123.12344
	/// </summary>
	public class DecimalToStringConverter : IValueConverter
	{
		#region Methods

		/// <inheritdoc />
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return string.Empty;
			}
			var dec = (decimal)value;
			if ((_cachedValue.HasValue && _cachedValue.Value == dec))
			{
				return _cachedString;
			}
			else
			{
				return dec.ToString(CultureInfo.CurrentCulture);
			}
		}

		/// <inheritdoc />
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			decimal result;
			// Only a decimal point is allowed, with no sign or thousands separators. On a failed
			// parse the cache is unchanged and 0 is returned.
			if (Decimal.TryParse(value as string, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out result))
			{
				_cachedString = value as string;
				_cachedValue = result;
			}
			return result;
		}

		private decimal? _cachedValue;
		private string _cachedString;

		#endregion
	}
}
