using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
	/// <summary>
	/// Converts icon name for category to an actual image. Icon name itself is 'localized'
	/// using all languages to convert a name of a category into an image. I.e. when context
	/// is in German, then "Mechanik" is converted into an image using language == "de".
	/// </summary>
	public class IconNameToImageConverter : IMultiValueConverter
	{
		/// <inheritdoc/>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			ArgumentChecker.ThrowIfNullFast(values);
			if (values[1] is string language && values[0] is PropertyDescriptor property)
			{
				if (_cache.TryGetValue(language, out var result))
				{
					return result;
				}

				var icon = property.Node.RuntimeContext.CategoryIconDataProvider.GetIcon(language);
				// An empty icon is not cached, so it is fetched again on every call and returns
				// null.
				if (icon.Length != 0)
				{
					using (var ms = new MemoryStream(icon))
					{
						result = BitmapImageFactory.CreateBitmapImage(ms, null);
						_cache[language] = result;
						return result;
					}
				}
			}

			return null;
		}

		/// <inheritdoc/>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new InvalidOperationException();
		}

		private readonly Dictionary<string, BitmapImage> _cache = new Dictionary<string, BitmapImage>();
	}
}
