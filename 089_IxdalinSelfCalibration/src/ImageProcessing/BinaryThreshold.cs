/*
 * Binarizes each frame with a threshold that starts at 20 and can be changed through the Threshold
 * property or the property grid. When the threshold filter rejects the frame's pixel format, a
 * grayscale copy is made and the original bitmap is disposed. The copy then replaces the frame
 * through the ref parameter and is thresholded instead.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AForge.Imaging;
using AForge.Imaging.Filters;
using Ixdalin.SelfCalibration.Utilities;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    internal class BinaryThreshold : FrameProcessor
    {
        Threshold threshold_ = new Threshold();        
        Grayscale grayFilter_ = Grayscale.CommonAlgorithms.RMY;

        internal override string Name
        {
            get
            {
                return "Binary Threshold";
            }
        }

        public int Threshold
        {
            get
            {
                return threshold_.ThresholdValue;
            }
            set
            {
                threshold_.ThresholdValue = value;
            }
        }

        internal BinaryThreshold()
        {
            threshold_.ThresholdValue = 20;
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            try
            {
                threshold_.ApplyInPlace(image);
            }
            catch (UnsupportedImageFormatException e)
            {
                // After this branch the caller holds the new gray bitmap, not the one it passed
                // in.
                Bitmap tmpImage = grayFilter_.Apply(image);
                image.Dispose();
                image = tmpImage;
                threshold_.ApplyInPlace(image);
            }
        }

        override protected Control CreateControl()
        {
            return CreatePropertyGrid(threshold_, 85);
        }
    }
}
