// Stand-in for AForge.Imaging.Filters.Crop (library not served): copies a rectangle of the
// image (clipped to the image) into a new bitmap of the same format.
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public class Crop
    {
        private Rectangle rect_;

        public Crop(Rectangle rect)
        {
            rect_ = rect;
        }

        public Rectangle Rectangle
        {
            get { return rect_; }
            set { rect_ = value; }
        }

        public Bitmap Apply(Bitmap image)
        {
            PixelBuffer src = PixelBuffer.FromBitmap(image, false);
            Rectangle r = Rectangle.Intersect(rect_, new Rectangle(0, 0, src.Width, src.Height));
            if (r.Width <= 0 || r.Height <= 0)
            {
                throw new UnsupportedImageFormatException("The crop rectangle lies outside the image.");
            }
            PixelBuffer dst = new PixelBuffer(r.Width, r.Height, src.Format);
            for (int y = 0; y < r.Height; y++)
            {
                System.Buffer.BlockCopy(src.Data, (r.Y + y) * src.Stride + r.X * src.BytesPerPixel, dst.Data, y * dst.Stride, r.Width * src.BytesPerPixel);
            }
            return dst.ToBitmap();
        }
    }
}
