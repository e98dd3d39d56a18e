/*
 * Provides an extension that turns a GDI+ Bitmap into a WPF BitmapImage by encoding it as PNG into
 * memory.
 */
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
using System;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Help
{
    
    public static class BitmapExtensions
    {
        
        /// <summary>
        /// Convert a System.Drawing.Bitmap to a BitmapImage (WPF)
        /// </summary>
        public static BitmapImage ToBitmapImage(this Bitmap bitmap)
        {            
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, ImageFormat.Png);
            // The stream is rewound so BitmapImage reads the PNG from its start. The stream stays
            // as the image's StreamSource.
            ms.Position = 0;
            
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = ms;
            image.EndInit();

            return image;
        }
    }
}
