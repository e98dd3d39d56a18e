using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{

	/// <summary>
	/// Implements the combination of the automation ids of all gathered objects. The string format 
	/// is taken from the parameter. If the parameter is empty then String.Empty will be returned.
	/// </summary>
	public class CombineAutomationIdProvider : IMultiValueConverter
	{
		#region Methods

		/// <inheritdoc/>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// A FrameworkElement contributes its AutomationId, null contributes the text "null",
			// and anything else contributes ToString. The parameter is the composite format, such
			// as "{0}_{1}".
			if (values == null  || !values.Any() || !(parameter is string))
			{
				return String.Empty;
			}
			var parameter1 = parameter as string;
			object[] result = values.Select(value => value is FrameworkElement
					? (value as FrameworkElement).GetValue(AutomationProperties.AutomationIdProperty) as String
					: value == null? "null": value.ToString()).ToArray();

			return string.Format(parameter1, result);
		}

		/// <inheritdoc/>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new InvalidOperationException();
		}

		#endregion
	}
}
