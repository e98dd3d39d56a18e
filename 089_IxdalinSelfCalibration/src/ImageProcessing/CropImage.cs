/*
 * Trims ClipEdge pixels from each frame when that value is positive, returns the cropped copy
 * through the ref parameter and disposes the original. Zero, a negative value or a format the crop
 * filter rejects leaves the frame unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using AForge.Imaging;
using AForge.Imaging.Filters;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    internal class CropImage : FrameProcessor
    {
        Crop crop_;
        int cropRegion_;

        internal override string Name
        {
            get
            {
                return "Crop Image";
            }
        }

        internal int ClipEdge
        {
            get
            {
                return cropRegion_;
            }
            set
            {
                cropRegion_ = value;
            }
        }

        internal CropImage()
        {
            crop_ = new Crop(Rectangle.Empty);
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            if (cropRegion_ > 0)
            {
                try
                {
                    // The rectangle starts at (c, c) and is W − c by H − c; for a 640×480 frame
                    // and c = 10 it is 630×470 at (10,10), reaching the right and bottom edges.
                    crop_.Rectangle = new Rectangle(cropRegion_, cropRegion_, image.Width - cropRegion_, image.Height - cropRegion_);
                    Bitmap tmpImage = crop_.Apply(image);
                    image.Dispose();
                    image = tmpImage;
                }
                catch (UnsupportedImageFormatException e)
                {
                    
                }
            }
        }

        override protected Control CreateControl()
        {
            return CreatePropertyGrid(this, 85);
        }
    }
}
