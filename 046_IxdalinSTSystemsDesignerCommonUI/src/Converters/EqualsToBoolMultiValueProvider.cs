using System;
using System.Globalization;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{

	/// <summary>
	/// Multi-binding converter implementation that takes two arguments as input and returns
	/// true if both are equal and false otherwise
	/// </summary>
	public class EqualsToBoolMultiValueProvider : IMultiValueConverter
	{
		#region Private constants

		private const double Eps = 0.00001;

		#endregion

		#region Methods

		/// <inheritdoc/>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values == null || values.Length != 2)
			{
				throw new ArgumentException(
					string.Format(Resources.EqualsConverterArgumentError, "values"),
					"values");
			}

			//need to override double comparison so take a gap into account
			if ( values[0] != null && values[1] != null && values[0].GetType() == typeof(double) && values[1].GetType() == typeof(double))
			{
				return CompareDoublesWithEps((double)values[0], (double)values[1]);
			}

			return values != null && values.Length == 2 && (values[0] == null && values[1] == null
										  || values[0] != null &&
										   values[0].Equals(values[1]));
		}

		private bool CompareDoublesWithEps(double v1, double v2 )
		{
			return Math.Abs(v1 - v2) < Eps;
		}

		/// <inheritdoc/>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
			CultureInfo culture)
		{
			throw new InvalidOperationException();
		}

		#endregion
	}
}
