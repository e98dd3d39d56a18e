// Stand-in for AForge.Imaging.Filters.Threshold (library not served): binarizes an 8 bpp
// grayscale image in place (>= ThresholdValue becomes 255, the rest 0).
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public class Threshold
    {
        private int threshold_ = 128;

        public Threshold()
        {
        }

        public Threshold(int threshold)
        {
            threshold_ = threshold;
        }

        public int ThresholdValue
        {
            get { return threshold_; }
            set { threshold_ = value; }
        }

        /// <summary>Only 8 bpp grayscale images are accepted; others throw UnsupportedImageFormatException.</summary>
        public void ApplyInPlace(Bitmap image)
        {
            PixelBuffer buffer = PixelBuffer.FromBitmap(image, true);
            for (int y = 0; y < buffer.Height; y++)
            {
                int row = y * buffer.Stride;
                for (int x = 0; x < buffer.Width; x++)
                {
                    buffer.Data[row + x] = buffer.Data[row + x] >= threshold_ ? (byte)255 : (byte)0;
                }
            }
            buffer.WriteTo(image);
        }
    }
}
