using System;
using System.Drawing;
using System.Windows.Forms;
using DotNetMatrix;
using static Ixdalin.Controls.Canvas;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// Shows a finished calibration: a reference box of side BoxSize standing on the ground plane,
    /// projected through K and R. The world's up direction is +y, as for the camera height
    /// (CalibrationUtil.GetCameraHeight is the camera's y); the ground plane is y = GroundLevel +
    /// ManualGroundPlaneOffset, the world origin being the point the camera looks at.
    /// With the VerifyTool the left mouse button moves the box over the ground, the wheel resizes
    /// it (ScaleChanged), Shift+wheel turns it, and a right-button drag measures a distance on the
    /// ground in MeasureScaleFactor units.
    /// </summary>
    internal class CalibrationVisualizer : FrameProcessor
    {
        internal delegate void ScaleChangedHandler(object sender, float scale);
        internal event ScaleChangedHandler ScaleChanged;

        protected GeneralMatrix K_ = null;
        protected GeneralMatrix R_ = null;
        /// <summary>Places the box: translation to (offsetX, ground, offsetZ).</summary>
        protected GeneralMatrix T_ = GeneralMatrix.Identity(4, 4);
        protected float angle_ = 0f;
        protected string unit_ = "";

        private float boxSize_ = 0.4f;
        private double groundLevel_ = 0;
        private double manualOffset_ = 0;
        private float measureScale_ = 1f;
        private int orientationAxis_ = Calibration.YAxis;
        private bool showFullBox_ = true;
        private float penWidth_ = 2f;
        private double offsetX_ = 0, offsetZ_ = 0;
        private PointF center_ = PointF.Empty;

        // mouse state
        private bool moving_ = false;
        private bool measuring_ = false;
        private PointF measureStart_, measureEnd_;

        internal override string Name
        {
            get { return "Visualizer"; }
        }

        /// <summary>Side of the reference box in model units.</summary>
        public float BoxSize
        {
            get { return boxSize_; }
            set { boxSize_ = value; }
        }

        /// <summary>Height (y) of the ground plane in model units.</summary>
        public double GroundLevel
        {
            get { return groundLevel_; }
            set { groundLevel_ = value; UpdateTranslation(); }
        }

        public double ManualGroundPlaneOffset
        {
            get { return manualOffset_; }
            set { manualOffset_ = value; UpdateTranslation(); }
        }

        /// <summary>User length units per model unit.</summary>
        public float MeasureScaleFactor
        {
            get { return measureScale_; }
            set { measureScale_ = value; }
        }

        internal int OrientationReferenceAxis
        {
            get { return orientationAxis_; }
            set { orientationAxis_ = value; }
        }

        public bool ShowFullBox
        {
            get { return showFullBox_; }
            set { showFullBox_ = value; }
        }

        internal string UnitSuffix
        {
            get { return unit_; }
            set { unit_ = value; }
        }

        internal void Initialize(GeneralMatrix K, GeneralMatrix R)
        {
            K_ = K;
            R_ = R;
            UpdateTranslation();
        }

        internal override void Reset()
        {
            K_ = R_ = null;
            angle_ = 0;
            offsetX_ = offsetZ_ = 0;
            measuring_ = moving_ = false;
            UpdateTranslation();
        }

        private void UpdateTranslation()
        {
            GeneralMatrix T = GeneralMatrix.Identity(4, 4);
            T.Array[0][3] = offsetX_;
            T.Array[1][3] = groundLevel_ + manualOffset_;
            T.Array[2][3] = offsetZ_;
            T_ = T;
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            center_ = new PointF(image.Width / 2f, image.Height / 2f);
            if (FullOverlay)
            {
                DrawOuterOrientation(K_, R_, T_, angle_, center_, penWidth_, boxSize_, 1f, showFullBox_, 0, Color.Yellow, 255, overlay);
            }
        }

        /// <summary>
        /// Draws the interactive parts: the measured distance on the ground.
        /// </summary>
        internal void DrawOverlay(Graphics g)
        {
            if (!measuring_ && measureStart_ == measureEnd_)
            {
                return;
            }
            GeneralMatrix a, b;
            if (!ToGround(measureStart_, out a) || !ToGround(measureEnd_, out b))
            {
                return;
            }
            double dx = a.Array[0][0] - b.Array[0][0], dz = a.Array[2][0] - b.Array[2][0];
            double distance = Math.Sqrt(dx * dx + dz * dz) * measureScale_;
            using (Pen pen = new Pen(Color.OrangeRed, 2))
            {
                g.DrawLine(pen, measureStart_, measureEnd_);
            }
            g.DrawString(distance.ToString("0.00") + unit_, SystemFonts.DefaultFont, Brushes.OrangeRed,
                (measureStart_.X + measureEnd_.X) / 2, (measureStart_.Y + measureEnd_.Y) / 2);
        }

        /// <summary>The ground point seen at image pixel p (homogeneous 4x1), if the ray hits the ground.</summary>
        private bool ToGround(PointF p, out GeneralMatrix position)
        {
            position = null;
            if (K_ == null || R_ == null)
            {
                return false;
            }
            GeneralMatrix VP = CalibrationUtil.GetTransformationMatrix(K_, R_);
            if (VP == null)
            {
                return false;
            }
            return CalibrationUtil.ScreenToGroundPlane(VP.Inverse(), p.X - center_.X, p.Y - center_.Y, T_.Array[1][3], out position);
        }

        internal override bool OnMouseAction(TransformedMouseEventArgs args, ToolStates state)
        {
            if (state != ToolStates.VerifyTool || K_ == null || R_ == null)
            {
                return false;
            }

            if (args.MouseButton == 3)
            {
                if ((args.Modifier & Keys.Shift) == Keys.Shift)
                {
                    angle_ += args.Wheel;
                }
                else
                {
                    boxSize_ *= 1f + args.Wheel;
                    if (ScaleChanged != null)
                    {
                        ScaleChanged(this, boxSize_);
                    }
                }
                args.Consumed = true;
                return true;
            }

            if (args.MouseButton == 0)
            {
                moving_ = args.MouseDown;
                GeneralMatrix pos;
                if (moving_ && ToGround(args.Position, out pos))
                {
                    offsetX_ = pos.Array[0][0];
                    offsetZ_ = pos.Array[2][0];
                    UpdateTranslation();
                }
                return true;
            }

            if (args.MouseButton == 1)
            {
                if (args.MouseDown && !measuring_)
                {
                    measureStart_ = args.Position;
                }
                measuring_ = args.MouseDown;
                measureEnd_ = args.Position;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the box through K, R, the placement T (or none) and a turn by angle about the up
        /// axis. The bottom square lies at y = groundOffset, the top one boxSize higher (+y). fullBox
        /// draws all twelve edges, else only the bottom square and the corner posts; edgeLength
        /// (0..1) draws that share of each edge from both of its ends.
        /// </summary>
        internal static void DrawOuterOrientation(GeneralMatrix K, GeneralMatrix R, GeneralMatrix T, float angle, PointF center,
            float penWidth, float boxSize, float edgeLength, bool fullBox, double groundOffset, Color color, int alpha, Graphics overlay)
        {
            if (K == null || R == null || overlay == null)
            {
                return;
            }
            GeneralMatrix P = CalibrationUtil.GetTransformationMatrix(K, R);
            if (P == null)
            {
                return;
            }
            if (T != null)
            {
                P = P * T;
            }
            if (angle != 0f)
            {
                P = P * Util.EulerToMatrix(angle, 0, 0);
            }

            double h = boxSize / 2.0;
            double y0 = groundOffset, y1 = groundOffset + boxSize;
            double[][] corners =
            {
                new double[] { -h, y0, -h, 1 }, new double[] { h, y0, -h, 1 }, new double[] { h, y0, h, 1 }, new double[] { -h, y0, h, 1 },
                new double[] { -h, y1, -h, 1 }, new double[] { h, y1, -h, 1 }, new double[] { h, y1, h, 1 }, new double[] { -h, y1, h, 1 },
            };
            PointF[] p = new PointF[8];
            bool[] visible = new bool[8];
            for (int i = 0; i < 8; i++)
            {
                GeneralMatrix q = P * new GeneralMatrix(corners[i], 4);
                double w = q.Array[2][0];
                visible[i] = w > 1e-9;
                if (visible[i])
                {
                    p[i] = new PointF(center.X + (float)(q.Array[0][0] / w), center.Y + (float)(q.Array[1][0] / w));
                    visible[i] = Math.Abs(p[i].X) < 1e5 && Math.Abs(p[i].Y) < 1e5;
                }
            }

            int[,] edges = { { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 0 }, { 0, 4 }, { 1, 5 }, { 2, 6 }, { 3, 7 }, { 4, 5 }, { 5, 6 }, { 6, 7 }, { 7, 4 } };
            int count = fullBox ? 12 : 8;
            float share = Math.Max(0f, Math.Min(1f, edgeLength));
            using (Pen pen = new Pen(Color.FromArgb(Math.Max(0, Math.Min(255, alpha)), color), penWidth))
            {
                for (int e = 0; e < count; e++)
                {
                    int a = edges[e, 0], b = edges[e, 1];
                    if (!visible[a] || !visible[b])
                    {
                        continue;
                    }
                    if (share >= 1f)
                    {
                        overlay.DrawLine(pen, p[a], p[b]);
                    }
                    else
                    {
                        float dx = (p[b].X - p[a].X) * share / 2, dy = (p[b].Y - p[a].Y) * share / 2;
                        overlay.DrawLine(pen, p[a].X, p[a].Y, p[a].X + dx, p[a].Y + dy);
                        overlay.DrawLine(pen, p[b].X, p[b].Y, p[b].X - dx, p[b].Y - dy);
                    }
                }
            }
        }

        protected override Control CreateControl()
        {
            return CreatePropertyGrid(this, 120);
        }
    }
}
