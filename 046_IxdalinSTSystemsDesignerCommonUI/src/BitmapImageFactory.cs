using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Creates frozen bitmap images, read fully at creation so the stream can be closed afterwards.
    /// The stream is used when given, else the uri.
    /// </summary>
    public static class BitmapImageFactory
    {
        public static BitmapImage CreateBitmapImage(Stream stream, Uri uri)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            if (stream != null)
            {
                image.StreamSource = stream;
            }
            else
            {
                image.UriSource = uri;
            }

            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
