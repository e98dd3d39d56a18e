/*
 * Turns encoded image bytes into a frozen WPF bitmap. Null or empty input returns null, and a
 * decoder NotSupportedException is wrapped in ImageUtilsException so callers catch a single type.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Ixdalin.Frontend.Framework.Wpf.Utilities
{
    public static class ImageUtils
    {
        public static BitmapImage CreateBitmapImage(this byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }

            try
            {
                var bitmap = new BitmapImage();

                // The stream wraps the array without copying it. OnLoad caching makes EndInit read
                // the whole stream, so disposing it at the end of the using block does not affect
                // the bitmap.
                using (var memStream = new MemoryStream(data, 0, data.Length, false, true))
                {
                    memStream.Position = 0;

                    bitmap.BeginInit();
                    bitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.UriSource = null;
                    bitmap.StreamSource = memStream;
                    bitmap.EndInit();
                }

                // Freezing makes the bitmap immutable, so it can be used from threads other than
                // the one that created it.
                bitmap.Freeze();
                return bitmap;
            }
            catch (NotSupportedException e)
            {
                throw new ImageUtilsException(e);
            }
        }
    }

    [Serializable]
    public class ImageUtilsException : Exception
    {
        public ImageUtilsException(Exception innerException)
                : base(innerException != null ? innerException.Message : null, innerException)
        {
        }
    }
}
