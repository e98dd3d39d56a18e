/*
 * Replaces each frame with its Canny edge map: the frame is converted to grayscale, the original
 * is disposed, the edge filter's output takes its place through the ref parameter, and the
 * intermediate gray copy is then disposed.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AForge.Imaging;
using AForge.Imaging.Filters;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    internal class EdgeDetector : FrameProcessor
    {
        CannyEdgeDetector edgeFilter_ = new CannyEdgeDetector();
        Grayscale grayFilter_ = Grayscale.CommonAlgorithms.RMY;

        internal EdgeDetector()
        {
            // Starting filter settings; the property grid edits this same object, so changes apply
            // from the next frame.
            edgeFilter_.GaussianSigma = 1.0;
            edgeFilter_.GaussianSize = 1;
            edgeFilter_.HighThreshold = 15;
            edgeFilter_.LowThreshold = 0;
        }

        internal override string Name
        {
            get
            {
                return "Canny Edge Detector";
            }
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            Bitmap tmpImage = grayFilter_.Apply(image);
            image.Dispose();
            image = edgeFilter_.Apply(tmpImage);
            tmpImage.Dispose();
        }

        override protected Control CreateControl()
        {
            return CreatePropertyGrid(edgeFilter_, 130);
        }
    }
}
