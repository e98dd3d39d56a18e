/*
 * Camera calibration stage of the frame pipeline: it takes the best vanishing points from a
 * connected VanishingPointFinder, estimates the intrinsic matrix K from the image of the absolute
 * conic and the rotation R from the back-projected vanishing directions, and draws the result.
 * ProcessFrame runs the steps in a fixed order: ConstraintPrincipalPoint sets the principal point,
 * NormalizeVanishingPoints shifts the points and principal point to the image centre,
 * CalculateInnerOrientation solves for K, and CalulateOuterOrientation derives R from that K.
 * Results go into K_ and R_ only when their uncertainty beats the best since the last Reset. The
 * Normalize helpers and GetProjectedOrthogonalAxis reuse the centre and factor_ left by the latest
 * frame.
 */
using System;
using System.Windows.Forms;
using Ixdalin.SelfCalibration.ImageProcessing;
using System.Drawing;

using DotNetMatrix;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    class Calibration : FrameProcessor
    {
        /// <summary>Values of OrientationReferenceAxis: the world Y axis (side view) or Z axis (top view) points up.</summary>
        internal const int YAxis = 1;
        internal const int ZAxis = 2;

        private Resizer resizer_;
        private VanishingPointFinder vpFinder_ = null;
        /// <summary>
        /// Finite and infinite vanishing points of the current frame; NormalizeVanishingPoints
        /// rewrites the finite ones in place to centred, scaled coordinates.
        /// </summary>
        private VanishingPointFinder.VanishingPoint[] finiteVps_;
        private VanishingPointFinder.VanishingPoint[] infinteVps_;

        /// <summary>
        /// Principal point estimate, first in image pixels and, after normalisation, relative to
        /// the centre and scaled by factor_.
        /// </summary>
        private PointD principalPoint_;

        private Int32 alpha_ = 255;

        /// <summary>
        /// Image centre used for normalisation, and the scale applied after centring; factor_ is 1
        /// unless vanishing point scaling is on.
        /// </summary>
        private double centerX_;
        private double centerY_;
        private double factor_;


        protected Double imgCenterX_;
        protected Double imgCenterY_;

        private Boolean draw_ = true;

        /// <summary>
        /// Set by Reset and cleared after the next processed frame, so the first result after a
        /// reset does not become the benchmark for later ones.
        /// </summary>
        private Boolean reseted_ = false;
        /// <summary>
        /// Best intrinsic matrix and 4×4 homogeneous rotation so far; both stay null until a frame
        /// succeeds, and Reset sets them to null again.
        /// </summary>
        protected DotNetMatrix.GeneralMatrix K_ = null;
        protected DotNetMatrix.GeneralMatrix R_ = null;


        private double pixelAspectRatio_ = 1.0;


        /// <summary>
        /// This class only reads the field, so it stays false and factor_ stays 1.
        /// </summary>
        private Boolean scaleVanishingPoints_ = false;
        internal Boolean ScaleVanishingPoints
        {
            get { return scaleVanishingPoints_; }
        }

        private Boolean checkRotationError_ = true;

        protected Single boxSize_ = 0.4f;
        protected Single penWidth_ = 1.5f;
        internal Single BrushOpacity
        {
            // Maps the 0–255 alpha to 0–1; the setter truncates, e.g. 0.5 gives 127.
            get { return (Single)alpha_ / 255.0f; }
            set { alpha_ = (int)(value * 255); }
        }
        internal Boolean Draw
        {
            get { return draw_; }
            set { draw_ = value; }
        }
        public Double PixelAspectRatio
        {
            get { return pixelAspectRatio_; }
            set { pixelAspectRatio_ = value; }
        }
        internal Boolean CheckRotationError
        {
            get { return checkRotationError_; }
            set { checkRotationError_ = value; }
        }

        public Single BoxSize
        {
            get { return boxSize_; }
            set { boxSize_ = value; }
        }
        public Single PenWidth
        {
            get { return penWidth_; }
            set { penWidth_ = value; }
        }

        private Boolean hardconstraintSkew_ = true;

        protected Single boxEdgeLength_ = 1;
        public Single BoxEdgeLength
        {
            get { return boxEdgeLength_; }
            set { boxEdgeLength_ = value; }
        }

        private Boolean explicitCholesky_ = false;

        public bool ExplicitCholesky
        {
            get { return explicitCholesky_; }
            set { explicitCholesky_ = value; }
        }
        private bool ignoreLensCenter_ = false;

        public bool IgnoreLensCenter
        {
            get { return ignoreLensCenter_; }
            set { ignoreLensCenter_ = value; }
        }
        public bool IgnoreSkew
        {
            get { return hardconstraintSkew_; }
            set { hardconstraintSkew_ = value; }
        }
        private int orientationUpAxis_ = YAxis;
        public int OrientationReferenceAxis
        {
            get { return orientationUpAxis_; }
            // Only ±1 and ±2 are stored, and other values are ignored; the sign selects the up
            // direction that NormalizeRotation receives as referenceUp.
            set { if (value < 3 && value > -3 && value != 0) orientationUpAxis_ = value; }
        }
        
        /// <summary>
        /// Lowest uncertainty accepted so far; −1 means none yet, so the next result is taken
        /// without comparison.
        /// </summary>
        private double small_uncertainty_ = -1;

        internal override String Name
        {
            get { return "Camera Calibration"; }

        }

        /// <summary>
        /// connects to other processors (will be used for frame Resizer and VanishingPointFinder)
        /// </summary>
        internal override void Connect(FrameProcessor[] processors)
        {
            // Clearing first means that a processor list without a VanishingPointFinder disables
            // calibration; if several are present, the last one wins.
            vpFinder_ = null;
            foreach (FrameProcessor p in processors)
            {
                if (p is VanishingPointFinder)
                    vpFinder_ = p as VanishingPointFinder;
                if (p is Resizer)
                    resizer_ = p as Resizer;
            }
        }

        protected override Control CreateControl()
        {
            return CreatePropertyGrid(this, 180);
        }

        internal override void Reset()
        {
            K_ = R_ = null;
            small_uncertainty_ = -1;
            reseted_ = true;
        }

        internal override void ProcessFrame(ref System.Drawing.Bitmap image, System.Drawing.Graphics overlay)
        {

            imgCenterX_ = image.Width / 2.0;
            imgCenterY_ = image.Height / 2.0;


            if (vpFinder_ != null)
            {
                // The finder is told whether pixels are square, that is, whether the aspect ratio
                // is exactly 1.
                vpFinder_.SetSquarePixelCamera(pixelAspectRatio_ == 1);
                int res = vpFinder_.GetBestVanishingPoints(out finiteVps_, out infinteVps_, true);

                // A zero result means no usable vanishing points; its sign selects the principal
                // point rule in ConstraintPrincipalPoint, and at least two finite points are
                // needed to continue.
                if (res != 0)
                {
                    int size = finiteVps_.Length;
                    if (size >= 2)
                    {
                        centerX_ = imgCenterX_; centerY_ = imgCenterY_;

                        // The principal point must be found in image coordinates before
                        // NormalizeVanishingPoints shifts everything to the centre.
                        ConstraintPrincipalPoint(res, overlay);

                        NormalizeVanishingPoints();
                        DotNetMatrix.GeneralMatrix K = CalculateInnerOrientation();
                        if (K != null)
                        {
                            // R is derived from K before the skew and lens-centre edits below, so
                            // those edits do not affect the rotation.
                            DotNetMatrix.GeneralMatrix R = CalulateOuterOrientation(K);

                            if (hardconstraintSkew_)
                                K.Array[0][1] = 0;

                            if (ignoreLensCenter_)
                            {
                                K.Array[0][2] = 0;
                                K.Array[1][2] = 0;
                            }
                            else
                            {

                                // Undoes the vanishing point scaling on the principal point
                                // entries; with factor_ at 1 they are unchanged.
                                K.Array[0][2] /= factor_;
                                K.Array[1][2] /= factor_;
                            }

                            if (R != null && !Double.IsNaN(K.Array[0][0]))
                            {
                                // With the check off the uncertainty is 0, which is never stored
                                // as the benchmark, so every valid frame then replaces K_ and R_.
                                Double uncertainty = checkRotationError_ ? CheckUncertainty(K, R, false) : 0;
                                // Example: with a benchmark of 2.0, a frame scoring 1.5 replaces
                                // K_ and R_ and becomes the benchmark, while one scoring 2.5 is
                                // dropped; right after Reset the benchmark stays −1 for that
                                // frame, so the following frame is accepted as well.
                                if (small_uncertainty_ < 0 || uncertainty < small_uncertainty_)
                                {
                                    K_ = K; R_ = R;
                                    if (uncertainty > 0 && !reseted_)
                                        small_uncertainty_ = uncertainty;
                                }

                            }
                            else K = null;

                        }
                    }
                }

                if (draw_)
                {
                    // Draws the stored best result, which may come from an earlier frame, around
                    // the image centre.
                    CalibrationVisualizer.DrawOuterOrientation(K_, R_, null, 0, new PointF((Single)imgCenterX_, (Single)imgCenterY_), penWidth_, boxSize_, boxEdgeLength_, true, 0, Color.Blue, alpha_, overlay);
                }
                reseted_ = false;
            }
        }


        /// <summary>
        /// Estimates the principal point from the finite vanishing points, starting from the image
        /// centre; the return value reports whether calibration is possible.
        /// </summary>
        private Boolean ConstraintPrincipalPoint(int res, Graphics overlay)
        {
            principalPoint_ = new PointD(centerX_, centerY_);


            double x, y, len, cosphi, height, bx, by, i;

            int numFP = finiteVps_.Length;
            if (res > 0)
            {
                if (numFP == 2)
                {
                    x = finiteVps_[0].point_.X - finiteVps_[1].point_.X;
                    y = finiteVps_[0].point_.Y - finiteVps_[1].point_.Y;
                    len = System.Math.Sqrt(x * x + y * y);
                    x /= len; y /= len;
                    // u is the unit direction from vp1 to vp0, and cosphi is the distance along u
                    // from the centre's projection to vp0, so subtracting it gives the foot of the
                    // perpendicular. Example: vps (0,100) and (200,100), centre (100,50):
                    // u=(−1,0), cosphi=100, principal point (100,100).
                    cosphi = (finiteVps_[0].point_.X - centerX_) * x + (finiteVps_[0].point_.Y - centerY_) * y;
                    principalPoint_ = new PointD(finiteVps_[0].point_.X - cosphi * x,
                                                 finiteVps_[0].point_.Y - cosphi * y);
                }
                else if (numFP == 1)
                {

                    overlay.DrawString("Calibration not possible. Rotate Camera!", SystemFonts.DefaultFont,
                            System.Drawing.Brushes.Red, (PointF)principalPoint_);

                    return false;
                }
            }
            else
            {
                if (numFP == 2)
                    principalPoint_ = new PointD(centerX_, centerY_);
                else if (numFP == 1)
                {
                    // With one finite and one infinite point, (horizonX, horizonY) lies on the
                    // line through the finite point perpendicular to the infinite direction b, and
                    // the principal point becomes the centre's projection onto that line.
                    bx = infinteVps_[0].point_.X - centerX_;
                    by = infinteVps_[0].point_.Y - centerY_;
                    i = System.Math.Sqrt(bx * bx + by * by);
                    bx /= i; by /= i;
                    height = (centerX_ - finiteVps_[0].point_.X) * bx + (centerY_ - finiteVps_[0].point_.Y) * by;

                    double horizonX = centerX_ - height * bx, horizonY = centerY_ - height * by;

                    // Orange guide lines show this construction on the overlay.
                    overlay.DrawLine(Pens.Orange, (Single)horizonX, (Single)horizonY, (Single)infinteVps_[0].point_.Xf, (Single)infinteVps_[0].point_.Yf);
                    overlay.DrawLine(Pens.Orange, (Single)horizonX, (Single)horizonY, finiteVps_[0].point_.Xf, finiteVps_[0].point_.Yf);

                    x = finiteVps_[0].point_.X - horizonX;
                    y = finiteVps_[0].point_.Y - horizonY;
                    len = System.Math.Sqrt(x * x + y * y);
                    x /= len; y /= len;
                    cosphi = (finiteVps_[0].point_.X - centerX_) * x + (finiteVps_[0].point_.Y - centerY_) * y;

                    principalPoint_ = new PointD(finiteVps_[0].point_.X - cosphi * x,
                                            finiteVps_[0].point_.Y - cosphi * y);
                }

            }

            return true;



        }
        /// <summary>
        /// Rewrites finiteVps_ in place, so running it twice would shift the points again; with
        /// scaling on, the farthest centred point ends at length √2. Example: centre (320,240)
        /// turns point (1320,240) into (1000,0) when factor_ is 1.
        /// </summary>
        private void NormalizeVanishingPoints()
        {
            double max = 0;
            foreach (VanishingPointFinder.VanishingPoint vp in finiteVps_)
            {
                vp.point_ = new PointD(vp.point_.X - centerX_, vp.point_.Y - centerY_);
                if (scaleVanishingPoints_)
                    max = System.Math.Max(System.Math.Sqrt(vp.point_.X * vp.point_.X + vp.point_.Y * vp.point_.Y), max);
            }

            factor_ = scaleVanishingPoints_ ? System.Math.Sqrt(2) / max : 1;

            foreach (VanishingPointFinder.VanishingPoint vp in finiteVps_)
            {
                vp.point_ = new PointD(vp.point_.X * factor_, vp.point_.Y * factor_);
            }

            principalPoint_.X = (principalPoint_.X - centerX_) * factor_;
            principalPoint_.Y = (principalPoint_.Y - centerY_) * factor_;
        }

        /// <summary>
        /// Applies the centring and factor_ from the latest NormalizeVanishingPoints call to a
        /// line's end points, so the result depends on which frame ran last.
        /// </summary>
        internal Line NormalizeLine(Line line)
        {
            Line lineR = new Line(new PointD( (line.a.X - centerX_) * factor_, (line.a.Y - centerY_) * factor_),
                                  new PointD((line.b.X - centerX_) * factor_, (line.b.Y - centerY_) * factor_));
            return lineR;
        }

        internal double NormalizeValueX(double val)
        {
            return (val - centerX_) * factor_;
        }

        internal double NormalizeValueY(double val)
        {
            return (val - centerY_) * factor_;
        }
        /// <summary>
        /// Solves for the six entries of the symmetric conic ω = [[w1,w2,w4],[w2,w3,w5],[w4,w5,w6]]
        /// as the null vector of stacked linear constraints, then turns ω into an upper-triangular
        /// K.
        /// </summary>
        private DotNetMatrix.GeneralMatrix CalculateInnerOrientation()
        {


            int i, j;

            int numFP = finiteVps_.Length;
            double[][] A = null;
            int varCount = 6;





            // There is room for six rows: two finite points give 1 pair row + 2 principal point
            // rows + 2 pixel rows = 5, three points give 3 + 2 = 5, and zero rows pad the rest.
            A = new double[varCount][];

            int counter = 0;
            for (i = 0; i < numFP; i++)
            {
                PointD v0 = finiteVps_[i].point_;
                for (j = i + 1; j < numFP; j++)
                {
                    PointD v1 = finiteVps_[j].point_;
                    // Each pair of vanishing points gives the orthogonality condition v0ᵀ·ω·v1 =
                    // 0, with factor_ as the homogeneous coordinate.
                    A[counter++] = GetVanishingPointConstraint(v0, v1, factor_);
                }

            }
            if (numFP < 3)
            {
                // With fewer than three points, these two rows require the first two entries of
                // ω·(px, py, 1) to vanish, which pins the principal point.
                A[counter++] = new double[] { principalPoint_.X, principalPoint_.Y, 0, 1, 0, 0 };
                A[counter++] = new double[] { 0, principalPoint_.X, principalPoint_.Y, 0, 1, 0 };
            }

            Double aSquare = pixelAspectRatio_;

            // The zero-skew row sets w2 = 0, and the aspect row sets w1 = r²·w3 for the ratio r.
            A[counter++] = new double[] { 0, 1, 0, 0, 0, 0 };
            A[counter++] = new double[] { 1, 0, -(aSquare * aSquare), 0, 0, 0 };





            // Zero rows add no constraint but keep A square for the SVD.
            for (i = counter; i < varCount; i++)
                A[counter++] = new double[6];



            DotNetMatrix.GeneralMatrix AMat = new DotNetMatrix.GeneralMatrix(A);



            DotNetMatrix.SingularValueDecomposition svd = AMat.SVD();




            // The last column of V belongs to the smallest singular value and gives the
            // least-squares null vector of A, known only up to scale and sign.
            DotNetMatrix.GeneralMatrix nullspace = svd.GetV();


            double[] omega = new double[] { nullspace.GetElement(0, 5), nullspace.GetElement(1, 5),
                                            nullspace.GetElement(2, 5), nullspace.GetElement(3, 5),
                                            nullspace.GetElement(4, 5), nullspace.GetElement(5, 5) };
            DotNetMatrix.GeneralMatrix WMat;
            // ω is only known up to sign; making w1 positive is needed for the positive definite
            // matrix that the Cholesky step factors.
            if (omega[0] < 0)
                for (int l = 0; l < 6; l++)
                    omega[l] = -omega[l];
            if (!explicitCholesky_)
            {
                double[][] Winv = new double[][] { new double[]{omega[0],omega[1],omega[3]}, 
        								new double[]{omega[1],omega[2],omega[4]}, 
        								new double[]{omega[3],omega[4],omega[5]}};

                DotNetMatrix.GeneralMatrix WinvMat = new DotNetMatrix.GeneralMatrix(Winv);

                // ω = L·Lᵀ and ω is proportional to K⁻ᵀK⁻¹, so K = (Lᵀ)⁻¹ up to scale; dividing by
                // the bottom-right entry fixes that scale so that K[2][2] = 1.
                DotNetMatrix.CholeskyDecomposition chol = WinvMat.chol();

                DotNetMatrix.GeneralMatrix L = chol.GetL();



                WMat = L.Transpose().Inverse();
                WMat = WMat.Multiply(1.0 / WMat.Array[2][2]);



            }
            else
            {
                // The closed form works on absolute values and fills the upper triangle directly,
                // dividing the third-column entries by twice the centre coordinates.
                for (int l = 0; l < 6; l++)
                    omega[l] = System.Math.Abs(omega[l]);

                double w1 = omega[0];
                double w2 = omega[1];
                double w3 = omega[2];
                double w4 = omega[3];
                double w5 = omega[4];
                double w6 = omega[5];

                double w2Square = w2 * w2;
                double w5Square = w5 * w5;
                double w4Square = w4 * w4;
                double v11 = System.Math.Sqrt(((w1 * w3 - w2Square) * w6 - w1 * w5Square + 2 * w2 * w4 * w5 - w3 * w4Square) / (w1 * w3 - w2Square)) / System.Math.Sqrt(w1);
                double v12 = -w2 * System.Math.Sqrt(((w1 * w3 - w2Square) * w6 - w1 * w5Square + 2 * w2 * w4 * w5 - w3 * w4Square) / (w1 * w3 - w2Square)) / (w1 * System.Math.Sqrt((w1 * w3 - w2Square) / w1));
                double v13 = (w2 * w5 - w3 * w4) / (w1 * w3 - w2Square);
                double v22 = System.Math.Sqrt(((w1 * w3 - w2Square) * w6 - w1 * w5Square + 2 * w2 * w4 * w5 - w3 * w4Square) / (w1 * w3 - w2Square)) / System.Math.Sqrt((w1 * w3 - w2Square) / w1);
                double v23 = -(w1 * w5 - w2 * w4) / (w1 * w3 - w2Square);


                WMat = new DotNetMatrix.GeneralMatrix(3, 3);
                WMat.Array[0][0] = v11;
                WMat.Array[0][1] = v12;
                WMat.Array[0][2] = v13 / (2 * centerX_);
                WMat.Array[1][1] = v22;
                WMat.Array[1][2] = v23 / (2 * centerY_);
                WMat.Array[2][2] = 1;

            }
            return WMat;

        }


        /// <summary>
        /// Back-projects each finite vanishing point with K⁻¹ to a 3D direction, completes a third
        /// direction when only two exist, normalises all three to unit length and places them as
        /// the columns of a 4×4 homogeneous matrix.
        /// </summary>
        internal DotNetMatrix.GeneralMatrix CalulateOuterOrientation(DotNetMatrix.GeneralMatrix K)
        {

            if (finiteVps_ == null)
                return null;

            DotNetMatrix.GeneralMatrix KInv = null;
            try
            {
                // A singular K yields no rotation, so the caller keeps its earlier K_ and R_.
                KInv = K.Inverse();
            }
            catch (Exception)
            {

                return null;
            }



            double[][] V = new double[3][];
            for (int i = 0; i < finiteVps_.Length; i++)
            {


                V[i] = new double[] { finiteVps_[i].point_.X, finiteVps_[i].point_.Y, factor_ };

                DotNetMatrix.GeneralMatrix Vec = new DotNetMatrix.GeneralMatrix(V[i], 3);
                DotNetMatrix.GeneralMatrix Vdiv = KInv * Vec;




                V[i] = Vdiv.ColumnPackedCopy;

            }
            if (finiteVps_.Length == 2)
            {
                // liNorm is the cross product of the two homogeneous points, that is, the
                // vanishing line through them; K·Kᵀ·l is the vanishing point of the direction
                // orthogonal to that line's plane, so K⁻¹ of it equals Kᵀ·l, normal to both
                // directions.
                double[] liNorm = new double[] { finiteVps_[0].point_.Y * factor_ - factor_ * finiteVps_[1].point_.Y, factor_ * finiteVps_[1].point_.X - finiteVps_[0].point_.X * factor_, finiteVps_[0].point_.X * finiteVps_[1].point_.Y - finiteVps_[0].point_.Y * finiteVps_[1].point_.X };
                DotNetMatrix.GeneralMatrix liMat = new DotNetMatrix.GeneralMatrix(liNorm, 3);

                DotNetMatrix.GeneralMatrix liK = K * K.Transpose() * liMat;
                DotNetMatrix.GeneralMatrix lip = KInv * liK;
                V[2] = lip.ColumnPackedCopy;
            }

            double[][] Vn = new double[4][];

            for (int i = 0; i < 3; i++)
            {
                double x = V[i][0]; double y = V[i][1]; double len = V[i][2];

                double xyz1 = System.Math.Sqrt(x * x + y * y + len * len);

                Vn[i] = new double[] { x / xyz1, y / xyz1, len / xyz1, 0.0 };
            }

            Vn[3] = new double[] { 0.0, 0.0, 0.0, 1.0 };


            DotNetMatrix.GeneralMatrix V2 = new DotNetMatrix.GeneralMatrix(Vn);

            V2 = V2.Transpose();
            // Columns are reordered and re-signed so that the one closest to the chosen reference
            // axis becomes the up column 1.
            V2 = NormalizeRotation(V2, 1, orientationUpAxis_, true);


            if (ignoreLensCenter_)
                V2 = CalibrationUtil.CorrectRotation(V2);
            return V2;


        }

        /// <summary>
        /// Scores how far each measured vanishing point's median lies from the nearest of the three
        /// axes projected with K and R, and averages the Euclidean or Mahalanobis distances; e.g.
        /// distances 3 and 5 give 4. A missing K or R, or a NaN Mahalanobis distance, gives
        /// infinity.
        /// </summary>
        private Double CheckUncertainty(DotNetMatrix.GeneralMatrix K, DotNetMatrix.GeneralMatrix R, Boolean mahalanobis)
        {
            if (K != null && R != null)
            {
                // The centre passed is (0,0) because the vanishing points are already centred.
                double[][] axis = CalibrationUtil.GetProjectedOrthogonalAxis(K, R, 0, 0);


                Double sum = 0.0;
                int length = finiteVps_.Length;
                double mahDistSum = 0;
                for (int i = 0; i < length; i++)
                {
                    PointD med = finiteVps_[i].covariance_.Median;


                    double dist = 0.0;
                    int minAxis = 0;
                    for (int k = 0; k < 3; k++)
                    {
                        // Distance2 values are only compared here and get square-rooted when they
                        // are summed.
                        double d = med.Distance2(new PointD(axis[k][0], axis[k][1]));
                        if (k == 0 || d < dist)
                        {
                            dist = d;
                            minAxis = k;
                        }
                    }


                    if (mahalanobis)
                    {
                        finiteVps_[i].covariance_.GetMahalanobisDistance(axis[minAxis][0], axis[minAxis][1], 5.99f, out mahDistSum);
                        if (!double.IsNaN(mahDistSum))
                            sum += mahDistSum;
                        else
                            return double.PositiveInfinity;
                    }
                    else
                        sum += System.Math.Sqrt(dist);
                }

                return sum / length;
            }
            else
                return double.PositiveInfinity;
        }

        /// <summary>
        /// Fixes the handedness and order of the rotation's first three columns: in row
        /// |referenceUp| the column with the largest magnitude is picked and moved into column up,
        /// with signs set by the sign of referenceUp and of the moved entry.
        /// </summary>
        private static DotNetMatrix.GeneralMatrix NormalizeRotation(DotNetMatrix.GeneralMatrix R, int up, int referenceUp, Boolean rightHanded)
        {
            double determinant = R.Determinant();
            uint referenceAxis = (uint)(referenceUp > 0 ? referenceUp : -referenceUp);

            // Negating the third column flips the determinant, so with rightHanded true a positive
            // determinant becomes negative.
            if ((determinant > 0 && rightHanded != false) || (determinant < 0 && rightHanded == false))
            {
                R.Array[0][2] *= -1;
                R.Array[1][2] *= -1;
                R.Array[2][2] *= -1;
            }
            // Despite its name, min tracks the largest magnitude found so far.
            double min = double.MinValue;
            uint refAxSel = 0;
            for (uint i = 0; i < 3; i++)
            {

                double val = System.Math.Abs(R.Array[referenceAxis][i]);
                if (val > min)
                {
                    min = val;
                    refAxSel = i;
                }
            }

            // inv is true when the chosen column's entry in row up is non-negative, and the test
            // reverses for a negative referenceUp.
            Boolean inv = R.Array[up][refAxSel] >= 0;
            if (referenceUp < 0) inv = !inv;

            if (refAxSel != up)
            {
                for (int i = 0; i < 3; i++)
                {
                    double tmp = R.Array[i][refAxSel];
                    R.Array[i][refAxSel] = R.Array[i][up];
                    if (inv)
                        tmp = -tmp;
                    R.Array[i][up] = tmp;
                }

                // Negating the moved column and swapping the other two together leave the
                // determinant's sign unchanged. Example: up 1, chosen column 2, inv true: old
                // column 2 goes negated into column 1, old column 1 into column 2, then columns 2
                // and 0 swap.
                if (inv)
                {
                    int nextUp = up + 1;
                    if (nextUp > 2) nextUp = 0;
                    int prevUp = up - 1;
                    if (prevUp < 0) prevUp = 2;
                    for (uint i = 0; i < 3; i++)
                    {
                        double tmp = R.Array[i][nextUp];
                        R.Array[i][nextUp] = R.Array[i][prevUp];
                        R.Array[i][prevUp] = tmp;

                    }
                }
            }
            else if (inv)
            {
                R.Array[0][refAxSel] *= -1;
                R.Array[1][refAxSel] *= -1;
                R.Array[2][refAxSel] *= -1;
            }


            return R;

        }

        /// <summary>
        /// Row coefficients of aᵀ·ω·b for the homogeneous points (aX, aY, w) and (bX, bY, w), in
        /// the order w1..w6 of the conic.
        /// </summary>
        private static double[] GetVanishingPointConstraint(PointD a, PointD b, double w)
        {
            double[] vector = {
			a.X * b.X,
			a.X * b.Y + a.Y * b.X,
			a.Y * b.Y,
			w * a.X + w * b.X,
			w * a.Y + w * b.Y,
			w * w
		};
            return vector;
        }

        /// <summary>
        /// Copies keep callers from changing the stored best result.
        /// </summary>
        internal DotNetMatrix.GeneralMatrix GetInnerOrientation()
        {
            if (K_ != null)
                return K_.Copy();
            else
                return null;
        }
        internal DotNetMatrix.GeneralMatrix GetOuterOrientation()
        {
            if (R_ != null)
                return R_.Copy();
            else
                return null;
        }

        /// <summary>
        /// Returns the array itself, whose points are centred and scaled once a frame has been
        /// processed.
        /// </summary>
        internal VanishingPointFinder.VanishingPoint[] GetFiniteVanishingPoints()
        {
            return finiteVps_;
        }

        /// <summary>
        /// Passes the stored image centre, where CheckUncertainty passes (0,0).
        /// </summary>
        internal double[][] GetProjectedOrthogonalAxis(DotNetMatrix.GeneralMatrix K, DotNetMatrix.GeneralMatrix R)
        {
            return CalibrationUtil.GetProjectedOrthogonalAxis(K, R, centerX_, centerY_);
        }
    }
}
