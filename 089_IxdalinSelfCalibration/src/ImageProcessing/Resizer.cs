/*
 * Rescales each frame by a uniform factor and, vertically, by a pixel ratio that relates the
 * frame's width:height to a sensor aspect ratio. Every frame stores its size as the input ratio,
 * reduced by the greatest common divisor, picks the nearest standard sensor ratio when automatic
 * mode is on, and recomputes the pixel ratio. The resize filter runs only if either factor differs
 * from one. ScaleX, ScaleY and the Scale helpers reflect the last frame processed.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AForge.Imaging;
using AForge.Imaging.Filters;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    internal class Resizer : FrameProcessor
    {
        public enum Mode
        {
            Default,
            Bilinear,
            NearestNeighbor,
            Bicubic
        }

        private bool automaticAspectRatio_ = false;

        static readonly Point[] StandardRatios = { new Point(5,4), new Point(4,3), new Point(16,9)};

        private double scale_ = 1.0;
        private double pixelRatio_ = 1.0;

        private Point imageAspectRatio_ = new Point(11,9);
        private Point sensorAspectRatio_ = new Point(4,3);

        private BaseResizeFilter filter_;
        private Mode mode_;
                
        internal Resizer()
        {
            // mode_ starts as Default, so assigning another mode here is what creates filter_; the
            // setter ignores a value equal to the current mode.
            FilterMode = Mode.Bilinear;
        }

        internal override string Name
        {
            get
            {
                return "Image Scaler";
            }
        }

        public double PixelRatio
        {
            get
            {
                return pixelRatio_;
            }
        }

        public bool AutomaticAspectRatio
        {
            get
            {
                return automaticAspectRatio_;
            }
            set
            {
                automaticAspectRatio_ = value;
            }
        }

        public Point OutputImageAspectRatio
        {
            get
            {
                if (!Enabled) return Point.Empty;
                return sensorAspectRatio_;
            }
            set
            {
                // Manual sensor ratios are accepted only when both parts are positive, the scaler
                // is enabled and automatic mode is off; other assignments are dropped.
                if ((value.X > 0 && value.Y > 0) && Enabled && !AutomaticAspectRatio)
                {
                    sensorAspectRatio_ = value;
                    // No reduction here, since the stored input ratio was already reduced when the
                    // last frame was processed.
                    UpdateRatios(false);
                }
            }
        }

        public Point InputImageAspectRatio
        {
            get
            {
                return imageAspectRatio_;
            }
        }

        internal double ScaleX
        {
            get
            {
                if (!Enabled) return 1.0;
                return scale_;
            }
        }

        internal double ScaleY
        {
            get
            {
                if (!Enabled) return 1.0;
                // For 352×288 frames and a 4:3 sensor, the input reduces to 11:9 and the pixel
                // ratio is (3/4)/(9/11) ≈ 0.917, so at scale 1 the output is 352×264.
                return scale_ * pixelRatio_;
            }
        }

        public double Scale
        {
            get
            {
                return scale_;
            }
            set
            {
                scale_ = value;
            }
        }

        public Mode FilterMode
        {
            get
            {
                return mode_;
            }
            set
            {
                if (mode_ != value)
                {
                    mode_ = value;
                    // Default shares the bicubic filter; the 1×1 target size is overwritten per
                    // frame before Apply.
                    switch (mode_)
                    {
                        case Mode.NearestNeighbor:
                            filter_ = new ResizeNearestNeighbor(1, 1);
                            break;
                        case Mode.Default:
                        case Mode.Bicubic:
                            filter_ = new ResizeBicubic(1, 1);
                            break;
                        case Mode.Bilinear:
                            filter_ = new ResizeBilinear(1, 1);
                            break;
                    }
                }
            }
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            imageAspectRatio_.X = image.Width;
            imageAspectRatio_.Y = image.Height;
            UpdateRatios(true);
                        
            if (scale_ != 1 || pixelRatio_ != 1.0)
            {
                filter_.NewHeight = ScaleHeight(image.Height);
                filter_.NewWidth = ScaleWidth(image.Width);
                
                Bitmap scaledImage = filter_.Apply(image);
                
                image.Dispose();
                image = scaledImage;
            }
        }

        internal int ScaleWidth(int width)
        {
            // Adding 0.5 before truncation rounds positive products to the nearest integer.
            return (int)(width * ScaleX + 0.5);
        }

        internal int ScaleHeight(int height)
        {
            return (int)(height * ScaleY + 0.5);
        }

        /// <summary>
        /// Width/height below 1.28 gives 5:4, below 1.47 gives 4:3, otherwise 16:9; 640×480 is
        /// 1.333 and so 4:3.
        /// </summary>
        internal static Point GuessBestAspectRatio(int w, int h)
        {
            float imageRatio = (float)w / (float)h;
            if (imageRatio < 1.28f) return StandardRatios[0];
            if (imageRatio < 1.47f) return StandardRatios[1];
            return StandardRatios[2];
        }

        /// <summary>
        /// Sensor ratio over image ratio: 720×576 has ratio 1.25, picks 5:4 and returns 1.0.
        /// </summary>
        internal static float GuessPixelRatio(int w, int h)
        {
            Point sensorRatio = GuessBestAspectRatio(w, h);
            float imageRatio = (float)w / (float)h;
            float sensorRatioNum = (float)sensorRatio.X / (float)sensorRatio.Y;
            return sensorRatioNum / imageRatio;
        }

        override protected Control CreateControl()
        {
            return CreatePropertyGrid(this, 150);
        }

        private void UpdateRatios(bool norm)
        {
            if (AutomaticAspectRatio)
                sensorAspectRatio_ = GuessBestAspectRatio(imageAspectRatio_.X, imageAspectRatio_.Y);

            if (norm)
            {
                // For 640×480 the divisor is 160, leaving 4:3.
                int cd = ggt(imageAspectRatio_.X, imageAspectRatio_.Y);
                imageAspectRatio_.X = imageAspectRatio_.X / cd;
                imageAspectRatio_.Y = imageAspectRatio_.Y / cd;
            }

            pixelRatio_ = (sensorAspectRatio_.Y * 1.0 / sensorAspectRatio_.X) / ((imageAspectRatio_.Y * 1.0) / imageAspectRatio_.X);
        }

        private int ggt(int m, int n)
        {
            int r;
            // Euclid's algorithm: when the remainder reaches zero, m holds the divisor.
            while (n > 0)
            {
                r = m % n;
                m = n;
                n = r;
            }
            return m;
        }
    }
}
