using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AForge.Imaging.Filters;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// Finds straight line segments in the binary edge image. Connected edge pixels are walked
    /// with ContourWalker and cut into pieces that LineFitting keeps straight; a piece of at least
    /// WindowSize pixels becomes a segment. LineParameterizer takes the segments from here.
    /// </summary>
    internal class LineDetector : FrameProcessor
    {
        private ContourWalker walker_ = new ContourWalker();
        private Grayscale grayFilter_ = Grayscale.CommonAlgorithms.RMY;
        private List<Line> lines_ = new List<Line>();
        private readonly object lock_ = new object();
        private int windowSize_ = 21;
        private double maxSpread_ = 0.5;

        internal override string Name
        {
            get { return "Line Detector"; }
        }

        /// <summary>
        /// Fewest pixels a straight piece needs to count as a line segment.
        /// </summary>
        public int WindowSize
        {
            get { return windowSize_; }
            set { windowSize_ = Math.Max(2, value); }
        }

        /// <summary>
        /// Largest mean squared distance (pixels²) of a piece's pixels from its fitted line.
        /// </summary>
        public double MaximumSpread
        {
            get { return maxSpread_; }
            set { maxSpread_ = value; }
        }

        /// <summary>
        /// The segments of the last frame (a copy).
        /// </summary>
        internal List<Line> GetLines()
        {
            lock (lock_)
            {
                return new List<Line>(lines_);
            }
        }

        internal override void Reset()
        {
            lock (lock_)
            {
                lines_.Clear();
            }
        }

        internal override unsafe void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            Bitmap gray = image.PixelFormat == PixelFormat.Format8bppIndexed ? image : grayFilter_.Apply(image);
            List<Line> found = new List<Line>();
            BitmapData data = gray.LockBits(new Rectangle(0, 0, gray.Width, gray.Height), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
            try
            {
                byte[] pixels = new byte[data.Stride * data.Height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                fixed (byte* p = pixels)
                {
                    walker_.Window = Rectangle.Empty;
                    walker_.SetImage(p, data.Width, data.Stride, data.Height);
                    uint numRegions;
                    int[] labels = walker_.LabelConnectedPixels(0, out numRegions);
                    int i = 0;
                    while (i < labels.Length && labels[i] < 0)
                    {
                        int count = labels[i + 1];
                        SplitRegion(labels, i + 2, count, found);
                        i += count + 2;
                    }
                }
            }
            finally
            {
                gray.UnlockBits(data);
                if (gray != image)
                {
                    gray.Dispose();
                }
            }

            lock (lock_)
            {
                lines_ = found;
            }
        }

        /// <summary>
        /// Walks the pixels of one region in tracing order and cuts them into straight pieces: a
        /// piece ends where the next pixel is not adjacent or would bend the fit too much.
        /// </summary>
        private void SplitRegion(int[] labels, int start, int count, List<Line> found)
        {
            LineFitting fit = new LineFitting();
            int lastX = 0, lastY = 0;
            for (int k = start; k < start + count; k++)
            {
                int x = walker_.ToWindowX(labels[k] - 1);
                int y = walker_.ToWindowY(labels[k] - 1);
                if (fit.n > 0 && (Math.Abs(x - lastX) > 2 || Math.Abs(y - lastY) > 2 || fit.CheckEigenvalue(x, y) > maxSpread_))
                {
                    AddLine(fit, found);
                    fit = new LineFitting();
                }
                fit.AddPoint(x, y);
                lastX = x;
                lastY = y;
            }
            AddLine(fit, found);
        }

        private void AddLine(LineFitting fit, List<Line> found)
        {
            if (fit.n >= windowSize_ && fit.Valid() && fit.GetEigenvalue() <= maxSpread_)
            {
                found.Add(new Line(fit.GetStart(), fit.GetEnd()));
            }
        }

        protected override Control CreateControl()
        {
            return CreatePropertyGrid(this, 60);
        }
    }
}
