/*
 * Interactive test window for incremental point clustering. Each left click adds a point and
 * offers it to every cluster; a cluster accepts it if the point is within a Euclidean radius of
 * the cluster mean or passes a chi-square Mahalanobis test. A new cluster is made when no cluster
 * accepts the point, and clusters that all accept it are merged. Painting draws each cluster's
 * covariance ellipses and colours a cursor-following test point by its membership. Dragging builds
 * a three-point cluster around the drag vector and prints its eigenvalue ratio and SVD condition
 * number. The slider scales the chi-square threshold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.SelfCalibration.Controls;
using DotNetMatrix;

namespace Ixdalin.SelfCalibration
{
    internal class MahalanobisCluster: Form
    {
        private IContainer components;
        private Slider2D trackBar1;
        private Label label1;
        /// <summary>
        /// Bitmap sized to the window at construction, painted under everything in
        /// OnPaintBackground.
        /// </summary>
        private Bitmap back_;
        private Point mouseDown_;
        private Point mouseUp_;
        private List<PointF> points_ = new List<PointF>();

        /// <summary>
        /// Center used by CheckDistance: the mean of all clicked points while fix_ is on, otherwise
        /// set by a right click or by moving the mouse.
        /// </summary>
        private PointF midPoint_ = PointF.Empty;
        private PointF testPoint_ = PointF.Empty;

        /// <summary>
        /// Form-level covariance terms written only by DebugDraw and read by CheckDistance; each
        /// cluster keeps its own copy.
        /// </summary>
        private double cov_;
        private double varX_;
        private double varY_;

        private List<Cluster> clusters_ = new List<Cluster>();
        /// <summary>
        /// Euclidean acceptance radius passed to Cluster.AddPoint, which stores twice this value as
        /// the diameter of the drawn circle.
        /// </summary>
        private double radius_ = 100;
        /// <summary>
        /// Perpendicular offset of the third point in UpdateVector, changed by 2 per wheel notch;
        /// it may become zero or negative.
        /// </summary>
        private float side_ = 50;
        private bool fix_ = true;
        /// <summary>
        /// Threshold on the squared Mahalanobis distance; the slider replaces it with x times
        /// 13.82.
        /// </summary>
        private double chi_square = 13.82;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackBar1 = new Slider2D();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(13, 13);
            this.trackBar1.Maximum = 1D;
            this.trackBar1.LockY = true;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(206, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.ValueChanged += new Ixdalin.SelfCalibration.Controls.Slider2D.ValueChangedHandler(this.trackBar1_Scroll);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(225, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "max = 95% inside";
            // 
            // MahalanobisTester
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 413);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.trackBar1);
            this.Name = "MahalanobisTester";
            this.Text = "MahalanobisTester";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        /// <summary>
        /// Point set with two centers: median_, which UpdateCenter fills with the arithmetic mean,
        /// and the bounding-box center. The covariance fields are recomputed on demand about
        /// whatever center was last passed to UpdateVariance, so callers read them only after that
        /// call.
        /// </summary>
        class Cluster
        {
            internal PointF median_;
            private PointF bboxCenter_;

            internal double cov_;
            internal double varX_;
            internal double varY_;

            private List<PointF> points_ = new List<PointF>();
            private double radius_;

            internal Cluster()
            {
            }

            /// <summary>
            /// An empty list leaves both centers unchanged. For example, points (0,0), (4,2) and
            /// (2,10) give a mean of (2,4) and a box center of (2,5).
            /// </summary>
            private void UpdateCenter()
            {
                double x = 0;
                double y = 0;
                float lx = float.MaxValue, ly = float.MaxValue;
                float hx = float.MinValue, hy = float.MinValue;
                foreach (var p in points_)
                {
                    x += p.X;
                    y += p.Y;
                    if (p.X < lx) lx = p.X;
                    if (p.X > hx) hx = p.X;
                    if (p.Y > hy) hy = p.Y;
                    if (p.Y < ly) ly = p.Y;
                }
                if (points_.Count > 0)
                {
                    median_.X = (float)x / points_.Count;
                    median_.Y = (float)y / points_.Count;

                    bboxCenter_.X = lx + (hx - lx) * 0.5f;
                    bboxCenter_.Y = ly + (hy - ly) * 0.5f;
                }
            }

            /// <summary>
            /// Copies the points without updating the centers; the next AddPoint or DrawEllipsis
            /// recomputes them.
            /// </summary>
            internal void AddPoints(Cluster c)
            {
                foreach (PointF p in c.points_)
                {
                    points_.Add(p);
                }
            }

            /// <summary>
            /// The first point is always accepted and becomes the mean. Later points are tested
            /// against the mean of the points already held, before the new one is added.
            /// </summary>
            internal bool AddPoint(PointF point, double radius, double chi_square)
            {
                radius_ = 2 * radius;

                if (points_.Count == 0)
                {
                    median_ = point;
                    points_.Add(point);
                    return true;
                }

                // Recomputed on every call because AddPoints can add points without refreshing the
                // mean.
                UpdateCenter();

                double distX = point.X - median_.X;
                double distY = point.Y - median_.Y;
                double dist = Math.Sqrt(distX * distX + distY * distY);

                // With one or two points, or with collinear points, the covariance determinant is
                // zero and the Mahalanobis test fails, so only the radius test can accept the
                // point.
                if (dist < radius || CheckMahalanobisDistance(point, chi_square))
                {
                    distX = point.X - median_.X;
                    distY = point.Y - median_.Y;
                    points_.Add(point);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Uses the population covariance about the mean and inverts the 2×2 matrix by swapping
            /// the diagonal, negating the off-diagonal term and dividing by the determinant. A zero
            /// determinant returns false.
            /// </summary>
            internal bool CheckMahalanobisDistance(PointF p, double chi_square)
            {
                UpdateVariance(median_);

                double covTemp = cov_;
                double varXTemp = varX_;
                double varYTemp = varY_;

                double det = 0;
                det = varXTemp * varYTemp - covTemp * covTemp;

                if (det != 0)
                {
                    det = 1 / det;
                    double swap = varXTemp;
                    covTemp = -covTemp * det;
                    varXTemp = varYTemp * det;
                    varYTemp = swap * det;
                }
                else
                {
                    return false;
                }

                double distSquare = 0;
                // With near-zero covariance the inverse is diagonal, so the distance reduces to
                // offsets divided by the standard deviations.
                if (Math.Abs(covTemp) > 1e-10)
                {
                    double distX = median_.X - p.X;
                    double distY = median_.Y - p.Y;

                    double xmult = distX * varXTemp + distY * covTemp;
                    double ymult = distX * covTemp + distY * varYTemp;

                    distSquare = distX * xmult + distY * ymult;
                }
                else
                {
                    double distX = (median_.X - p.X) / Math.Sqrt(varX_);
                    double distY = (median_.Y - p.Y) / Math.Sqrt(varY_);
                    distSquare = distX * distX + distY * distY;
                }
                // sqrt(d²/chi) < 1 holds exactly when d² < chi. Example: varX = 4, varY = 1, cov =
                // 0 and an offset of (4,0) give d² = 4, which a threshold of 13.82 accepts. A
                // threshold of 0 rejects every point.
                distSquare = Math.Sqrt(distSquare / chi_square);
                return distSquare < 1;
            }

            /// <summary>
            /// Divides by the count (population form), about the given center rather than always
            /// about the mean, and overwrites the shared fields.
            /// </summary>
            private void UpdateVariance(PointF uj)
            {
                cov_ = 0;
                varX_ = 0;
                varY_ = 0;
                foreach (PointF p in points_)
                {
                    cov_ += (p.X - uj.X) * (p.Y - uj.Y);
                    varX_ += (p.X - uj.X) * (p.X - uj.X);
                    varY_ += (p.Y - uj.Y) * (p.Y - uj.Y);
                }

                if (points_.Count > 0)
                {
                    double k = 0;
                    k = 1f / points_.Count;
                    cov_ *= k;
                    varX_ *= k;
                    varY_ *= k;
                }
            }

            /// <summary>
            /// Draws one ellipse about the box center at a fixed scale and one about the mean at
            /// the chi-square scale. The mean is drawn last, so the fields end up describing the
            /// covariance about the mean.
            /// </summary>
            internal void DrawEllipsis(Graphics overlay, double chi_square)
            {
                UpdateCenter();
                DrawEllipsis(bboxCenter_, Pens.IndianRed, overlay, 2.56 * 2);
                DrawEllipsis(median_, Pens.LightGray, overlay, chi_square);
            }

            /// <summary>
            /// Eigenvalues come from the closed form sum/2 ± sqrt(sum²/4 + cov² − varX·varY). For
            /// varX = 4, varY = 1 and cov = 0 this gives 4 and 1; the first eigenvector candidate
            /// (0,0) falls back to (3,0), which is the x axis.
            /// </summary>
            internal void DrawEllipsis(PointF center, Pen pen, Graphics overlay, double chi_square)
            {
                UpdateVariance(center);

                double cov = cov_;
                double varX = varX_;
                double varY = varY_;

                // The markers use the stored box center and mean, not the center parameter.
                overlay.FillRectangle(Brushes.Gray, bboxCenter_.X - 3, bboxCenter_.Y - 3, 6, 6);
                overlay.FillRectangle(Brushes.Red, median_.X - 3, median_.Y - 3, 6, 6);

                double xVec = 0, yVec = 0, xVecLow = 0, yVecLow = 0;
                double sum = varX + varY;
                double sqrt = Math.Sqrt(sum * sum / 4 + cov * cov - varX * varY);
                double varHigh = 0.5 * sum + sqrt;
                double varLow = 0.5 * sum - sqrt;

                double mult = 1;
                // The eigenvector satisfies (varX - λ)x + cov·y = 0, so (cov, λ - varX) solves it;
                // when that is zero the second row gives (λ - varY, cov), and when both vanish any
                // direction is an eigenvector. The normalisation removes the scale.
                xVec = cov;
                yVec = varHigh - varX;
                if (xVec == 0 && yVec == 0)
                {
                    xVec = varHigh - varY;
                    yVec = cov;
                }
                if (xVec == 0 && yVec == 0)
                {
                    xVec = 1;
                }
                mult = Math.Sqrt(xVec * xVec + yVec * yVec);

                xVec /= mult;
                yVec /= mult;

                // The matrix is symmetric, so the second eigenvector is perpendicular to the first.
                xVecLow = -yVec;
                yVecLow = xVec;

                mult = Math.Sqrt(xVecLow * xVecLow + yVecLow * yVecLow);

                xVecLow /= mult;
                yVecLow /= mult;

                // Traces center + sqrt(chi)·(sqrt(λhigh)·sin u·v1 + sqrt(λlow)·cos u·v2) at 257
                // samples, so u runs from 0 to 2π and the outline closes.
                int resolution = 256;

                float chiSquareSqrt = (float)Math.Sqrt(chi_square);

                PointF old = center;
                for (int i = 0; i <= resolution; ++i)
                {
                    float u = (float)(2 * i * Math.PI / ((float)resolution));
                    PointF n = center;

                    n.X = (float)(center.X + chiSquareSqrt * Math.Sqrt(varHigh) * Math.Sin(u) * xVec + chiSquareSqrt * Math.Sqrt(varLow) * Math.Cos(u) * xVecLow);
                    n.Y = (float)(center.Y + chiSquareSqrt * Math.Sqrt(varHigh) * Math.Sin(u) * yVec + chiSquareSqrt * Math.Sqrt(varLow) * Math.Cos(u) * yVecLow);

                    overlay.DrawLine(pen, old.X, old.Y, n.X, n.Y);

                    old = n;
                }

                // The circle's diameter is the stored radius_, so its radius equals the last
                // acceptance radius given to AddPoint.
                float r = (float)radius_ * 0.5f;
                overlay.DrawEllipse(Pens.LightCyan, median_.X - r, median_.Y - r, (float)radius_, (float)radius_);
            }
        }

        /// <summary>
        /// Starts with one empty cluster so the first click has a cluster that accepts it.
        /// </summary>
        internal MahalanobisCluster()
        {
            InitializeComponent();
            Size = new Size(500, 500);
            DoubleBuffered = true;

            clusters_.Add(new Cluster());

            back_ = new Bitmap(Width, Height);
        }

        /// <summary>
        /// Runs on every paint. OnMouseMove updates mouseUp_, so the vector follows the cursor from
        /// the last press; a zero-length vector draws nothing.
        /// </summary>
        private void UpdateVector(Graphics overlay)
        {
            int dx = mouseDown_.X - mouseUp_.X;
            int dy = mouseDown_.Y - mouseUp_.Y;
            float length = (float)Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
            {
                return;
            }

            overlay.DrawLine(Pens.Blue, mouseDown_, mouseUp_);

            // Both endpoints are pulled inward by 0.1465 of the vector. For a press at (0,0) and a
            // cursor at (100,0): start (14.65,0), end (85.35,0), center (50,0), and with side_ =
            // 50 the side point is (50,50). Radii of 10000 make the later two points accept.
            Cluster cluster = new Cluster();
            float extension = 0.1465f;
            PointF start = mouseDown_;
            PointF end = mouseUp_;
            start.X -= dx * extension;
            start.Y -= dy * extension;
            end.X += dx * extension;
            end.Y += dy * extension;
            cluster.AddPoint(start, 0, 0);
            cluster.AddPoint(end, 10000, 10000);

            PointF center = mouseDown_;
            center.X -= dx * 0.5f;
            center.Y -= dy * 0.5f;

            PointF sidePoint = center;
            sidePoint.X += dy / length * side_;
            sidePoint.Y -= dx / length * side_;
            cluster.AddPoint(sidePoint, 10000, 10000);

            overlay.FillRectangle(Brushes.Green, sidePoint.X - 3, sidePoint.Y - 3, 6, 6);
            // Drawing about center leaves the cluster's fields holding the covariance about that
            // center, which the next lines read.
            cluster.DrawEllipsis(center, Pens.Green, overlay, 3);

            double sum = cluster.varX_ + cluster.varY_;
            double sqrt = Math.Sqrt(sum * sum / 4 + cluster.cov_ * cluster.cov_ - cluster.varX_ * cluster.varY_);
            double varHigh = 0.5 * sum + sqrt;
            double varLow = 0.5 * sum - sqrt;
            // The two eigenvalues of a symmetric positive semidefinite matrix are its singular
            // values, so this ratio and the SVD condition number below should match. With side_ =
            // 0 the points are collinear, varLow is zero and the division gives a non-finite
            // value.
            double ratio = varHigh / varLow;
            overlay.DrawString(ratio.ToString(), DefaultFont, Brushes.Blue, mouseDown_);

            GeneralMatrix covariance = new GeneralMatrix(new double[][]
            {
                new double[] { cluster.varX_, cluster.cov_ },
                new double[] { cluster.cov_, cluster.varY_ }
            });
            SingularValueDecomposition svd = new SingularValueDecomposition(covariance);
            overlay.DrawString(svd.Condition().ToString(), DefaultFont, Brushes.Green, mouseDown_.X, mouseDown_.Y + 30);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.DrawImage(back_, 0, 0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseDown_ = e.Location;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseUp_ = e.Location;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            side_ += (e.Delta > 0 ? 2 : -2);
            Invalidate();
        }

        /// <summary>
        /// A left click records the point globally and offers it to every cluster. Each cluster
        /// that accepts it keeps its own copy. If none accepts, a new cluster is created; if
        /// several accept, they are merged into the first one.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button == MouseButtons.Left)
            {
                points_.Add(new PointF(e.Location.X, e.Location.Y));

                List<Cluster> clustersToUse = new List<Cluster>();
                foreach (Cluster c in clusters_)
                {
                    if (c.AddPoint(e.Location, radius_, chi_square))
                    {
                        clustersToUse.Add(c);
                    }
                }

                if (clustersToUse.Count == 0)
                {
                    Cluster c = new Cluster();
                    c.AddPoint(e.Location, radius_, chi_square);
                    clusters_.Add(c);
                }
                else if (clustersToUse.Count > 1)
                {
                    int cs = clustersToUse.Count;
                    // Removal walks clustersToUse, not clusters_, so clusters_ is not modified
                    // while it is being enumerated.
                    for (int k = 1; k < cs; ++k)
                    {
                        clustersToUse[0].AddPoints(clustersToUse[k]);
                        clusters_.Remove(clustersToUse[k]);
                    }
                }

                // points_ is non-empty here because a point was just added, so the division is
                // defined.
                if (fix_)
                {
                    PointF mean = PointF.Empty;
                    foreach (PointF p in points_)
                    {
                        mean.X += p.X;
                        mean.Y += p.Y;
                    }
                    mean.X /= points_.Count;
                    mean.Y /= points_.Count;
                    midPoint_ = mean;
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // The middle button toggles between a fixed midpoint with a moving test point and
                // a midpoint that follows the mouse; any other button sets midPoint_ directly.
                fix_ = !fix_;
            }
            else
            {
                midPoint_ = new PointF(e.Location.X, e.Location.Y);
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Without fix_, the midpoint follows the cursor unless the left button is held.
            if (e.Button != MouseButtons.Left && !fix_)
            {
                midPoint_ = new PointF(e.Location.X, e.Location.Y);
            }

            if (fix_)
            {
                testPoint_ = new PointF(e.Location.X, e.Location.Y);
            }

            mouseUp_ = e.Location;
            Invalidate();
        }

        /// <summary>
        /// Same test as Cluster.CheckMahalanobisDistance, but about midPoint_ with the form-level
        /// fields. A zero determinant skips the inversion instead of returning false.
        /// </summary>
        private bool CheckDistance(PointF p)
        {
            double covTemp = cov_;
            double varXTemp = varX_;
            double varYTemp = varY_;

            double det = 0;
            det = varXTemp * varYTemp - covTemp * covTemp;

            if (det != 0)
            {
                det = 1 / det;
                double swap = varXTemp;
                covTemp = -covTemp * det;
                varXTemp = varYTemp * det;
                varYTemp = swap * det;
            }

            double distSquare = 0;
            if (Math.Abs(covTemp) > 1e-10)
            {
                double distX = midPoint_.X - p.X;
                double distY = midPoint_.Y - p.Y;

                double xmult = distX * varXTemp + distY * covTemp;
                double ymult = distX * covTemp + distY * varYTemp;

                distSquare = distX * xmult + distY * ymult;
            }
            else
            {
                double distX = (midPoint_.X - p.X) / Math.Sqrt(varX_);
                double distY = (midPoint_.Y - p.Y) / Math.Sqrt(varY_);
                distSquare = distX * distX + distY * distY;
            }
            distSquare = Math.Sqrt(distSquare / chi_square);
            return distSquare < 1;
        }

        /// <summary>
        /// The test point square is redrawn for each cluster, so the result for the last cluster is
        /// the one left visible.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            UpdateVector(e.Graphics);

            foreach (PointF p in points_)
            {
                e.Graphics.FillRectangle(Brushes.Blue, p.X - 3, p.Y - 3, 6, 6);
            }

            foreach (Cluster c in clusters_)
            {
                c.DrawEllipsis(e.Graphics, chi_square);
                e.Graphics.FillRectangle(c.CheckMahalanobisDistance(testPoint_, chi_square) ? Brushes.Green : Brushes.Red, testPoint_.X - 3, testPoint_.Y - 3, 6, 6);
            }
        }

        /// <summary>
        /// Builds the covariance of all points about the test point. It divides by the count and
        /// draws a chi-square-scaled ellipse only when there is more than one point.
        /// </summary>
        private void DebugDraw(Graphics overlay, PointF test)
        {
            double num = points_.Count;

            PointF uj = test;
            this.cov_ = 0;
            this.varX_ = 0;
            this.varY_ = 0;
            foreach (PointF p in points_)
            {
                cov_ += (p.X - uj.X) * (p.Y - uj.Y);
                varX_ += (p.X - uj.X) * (p.X - uj.X);
                varY_ += (p.Y - uj.Y) * (p.Y - uj.Y);
            }

            {
                double i = 0;
                double xVec = 0, yVec=0, xVecLow=0, yVecLow = 0;
                if (num > 1)
                {
                    i = 1f / num;
                    cov_ *= i;
                    varX_ *= i;
                    varY_ *= i;

                    double sum = varX_ + varY_;
                    double sqrt = Math.Sqrt(sum * sum / 4 + cov_ * cov_ - varX_ * varY_);
                    double varHigh = 0.5 * sum + sqrt;
                    double varLow = 0.5 * sum - sqrt;

                    double mult = 1;
                    yVec = (varHigh - cov_) / varY_;
                    xVec = cov_ * yVec / (varHigh - varX_);
                    mult = Math.Sqrt(xVec * xVec + yVec * yVec);

                    xVec /= mult;
                    yVec /= mult;

                    yVecLow = (varLow - cov_) / varY_;
                    xVecLow = cov_ * yVecLow / (varLow - varX_);

                    mult = Math.Sqrt(xVecLow * xVecLow + yVecLow * yVecLow);

                    xVecLow /= mult;
                    yVecLow /= mult;

                    int resolution = 256;

                    float chiSquareSqrt = (float)Math.Sqrt(chi_square);

                    PointF old = test;
                    for (int k = 0; k <= resolution; ++k)
                    {
                        float u = (float)(2 * k * Math.PI / ((float)resolution));
                        PointF n = test;

                        n.X = (float)(test.X + chiSquareSqrt * Math.Sqrt(varHigh) * Math.Sin(u) * xVec + chiSquareSqrt * Math.Sqrt(varLow) * Math.Cos(u) * xVecLow);
                        n.Y = (float)(test.Y + chiSquareSqrt * Math.Sqrt(varHigh) * Math.Sin(u) * yVec + chiSquareSqrt * Math.Sqrt(varLow) * Math.Cos(u) * yVecLow);

                        overlay.DrawLine(Pens.IndianRed, old.X, old.Y, n.X, n.Y);

                        old = n;
                    }
                }
            }
        }

        /// <summary>
        /// The slider's maximum is 1 and its Y axis is locked, so chi_square ranges from 0 to
        /// 13.82.
        /// </summary>
        private void trackBar1_Scroll(object sender, double x, double y)
        {
            chi_square = x * 13.82;
            Invalidate();
        }
    }
}
