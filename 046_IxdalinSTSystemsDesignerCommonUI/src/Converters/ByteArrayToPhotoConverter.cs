/*
 * Turns an id-and-bytes tuple into a BitmapImage, falling back to a placeholder image loaded from
 * beside the executing assembly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
	public class ByteArrayToPhotoConverter : IValueConverter
	{
		#region Private Constants
		private const string DefaultImageUrl = "../Resources/PhotoPlaceholder.png";
		#endregion

		#region Methods
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// An empty byte array, or a value of any other type, leads to the placeholder.
			if (value is Tuple<string,byte[]> data && data.Item2.Length != 0)
			{
				using (var ms = new MemoryStream(data.Item2))
				{
					return GetImage(data.Item1, ms, null);
				}
			}

			return GetImage(DefaultImageUrl, null,
				new Uri(
					Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
					DefaultImageUrl), UriKind.Absolute));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// Images are cached per id for this converter instance, so once an id is stored, later
		/// bytes arriving with the same id are ignored and the first image is returned.
		/// </summary>
		private readonly Dictionary<string, BitmapImage> _cache = new Dictionary<string, BitmapImage>();

		private BitmapImage GetImage(string id, MemoryStream ms, Uri uri)
		{
			if (!_cache.TryGetValue(id, out var image))
			{
				image = BitmapImageFactory.CreateBitmapImage(ms, uri);
				_cache[id] = image;
			}

			return image;
		}
		#endregion
	}
}
