/*
 * Multi-binding converter that expects exactly two values, the item and a language key, and
 * returns the item's display name in that language for BOM entries and group items.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    public class BomEntryNameConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Any other shape, such as a missing or non-string language, yields null rather than
			// an error.
			if (values != null && values.Length == 2 && values[1] is string language)
			{
				var value = values[0];

				if (value is BomEntry entry)
				{
					return entry.DisplayNameProvider.GetDisplayName(language);
				}
				else if (value is BomGroupItem groupItem)
				{
					return groupItem.DisplayNameProvider.GetDisplayName(language);
				}
				else if (value == null)
				{
					return null;
				}

				return value.ToString();
			}

			return null;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new InvalidOperationException();
		}
	}

}
