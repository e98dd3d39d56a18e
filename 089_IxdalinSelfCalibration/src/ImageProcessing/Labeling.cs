/*
 * Labels connected regions of an 8-bit frame and paints them in a repeating seven-colour palette.
 * With BuildInCode set, the library's connected components filter replaces the frame. Otherwise
 * the base class supplies source and 24-bit destination buffers to ProcessPixels, which runs the
 * contour walker over the whole frame and colours each pixel it reports.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AForge.Imaging;
using AForge.Imaging.Filters;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    internal unsafe class Labeling : PixelPreparedFrameProcessor
    {
        ConnectedComponentsLabeling filter_ = new ConnectedComponentsLabeling();
        ContourWalker tracer_ = new ContourWalker();
        bool buildin_;

        /// <summary>
        /// Seven three-byte colours, written in order to a pixel's three channel bytes; numColors
        /// must equal the array length divided by three.
        /// </summary>
        byte[] colors = { 255, 0, 0, 0, 255, 0, 0, 0, 255, 255, 0, 255, 255, 255, 255, 0, 255, 255, 255, 255, 0 };
        int numColors = 7;

        internal Labeling()
        {
            Enabled = true;
            buildin_ = false;
        }

        internal override string Name
        {
            get
            {
                return "Labeling Test";
            }
        }

        internal bool BuildInCode 
        {
            get
            {
                return buildin_;
            }
            set
            {
                buildin_ = value;
            }
        }
        
        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            if (buildin_)
            {
                Bitmap tmpImage = filter_.Apply(image);
                image.Dispose();
                image = tmpImage;
            }
            else
                base.ProcessFrame(ref image, overlay);
        }

        internal override PixelFormat GetDstPixelFormat()
        {
            return PixelFormat.Format24bppRgb;
        }

        internal override void ProcessPixels(byte* src, BitmapData image, ref byte* dst, BitmapData dstImage, Graphics overlay)
        {
            int pixelSize = Image.GetPixelFormatSize(image.PixelFormat) / 8;
            // The walker reads the raw buffer as one byte per pixel, so wider formats are refused.
            if (pixelSize != 1)
                throw new UnsupportedImageFormatException();
            
            tracer_.SetImage(src, image.Width, image.Stride, image.Height);
            tracer_.Window = new Rectangle(0, 0, image.Width, image.Height);

            uint numVerticies;
            int[] tmp = tracer_.LabelConnectedPixels(25, out numVerticies);

            int index = 0;
            // The destination stride is taken from the 24-bit output image, whose rows are
            // padded independently of the 8-bit source rows.
            int st = dstImage.Stride;
            // A negative entry sets the current region to its magnitude and skips the entry after
            // it; a positive entry is a pixel position plus one. Region r uses colour (r − 1) mod
            // 7, so regions 1 and 8 both get 255,0,0.
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i] > 0)
                {
                    // Times 3 because each 24-bit destination pixel takes three bytes.
                    int pixX = tracer_.ToWindowX(tmp[i] - 1) * 3;
                    int pixY = tracer_.ToWindowY(tmp[i] - 1);
                    uint t = (uint)(((uint)(index - 1) % numColors) * 3);
                    dst[pixX + pixY * st + 0] = colors[t + 0];
                    dst[pixX + pixY * st + 1] = colors[t + 1];
                    dst[pixX + pixY * st + 2] = colors[t + 2];
                }
                else if (tmp[i] < 0)
                {
                    index = -tmp[i];
                    i++;
                }
            }
        }

        override protected Control CreateControl()
        {
            return CreatePropertyGrid(this, 80);
        }
    }
}
