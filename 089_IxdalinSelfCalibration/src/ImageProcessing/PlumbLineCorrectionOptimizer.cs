using System;
using Ixdalin.SelfCalibration.Mathmatics;
using System.Drawing;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    // \brief Distortion correction of plumb lines.
    //
    // This class defines functions to fit the plumb lines after distortion
    // correction under the constraint that these lines should be straight again.
    //
    // The optimization function is the 1d hough transformation of the line
    // directions weighted with the distance to the distortion center, if turned on.
    // therefore the plumb lines will fit the vertical axes (1d-hough-space angle 0).
    //
    // The transformation parameters k1 and k2 of the radial distortion calculation
    // are improved in a levenberg-marquardt optimization on the given lines. It
    // is possible to optimize both parameters (k1, k2) or only k1 by ignoring the
    // parameter k2 in the optimization and calculation.
    //
    // Optionally the line directions can be weighted by the distance to the middle
    // of the image (distortion center).
    internal class PlumbLineCorrectionOptimizer : LevenbergMarquardt
    {

        private bool ignoreK2_ = false;
        // \brief set to true to ignore k2 in the optimization (only improve k1)
        internal bool IgnoreK2
        {
            get
            {
                return ignoreK2_;
            }
            set
            {
                ignoreK2_ = value;
            }
        }

        private bool weightByDistanceToCenter_ = false;
        // \brief set to true to weight the lines by their distance to the distortion center
        internal bool WeightByDistanceToCenter
        {
            get
            {
                return weightByDistanceToCenter_;
            }
            set
            {
                weightByDistanceToCenter_ = value;
            }
        }
        
        /// <summary>
        /// Bins span 0 to π inclusive with step π/(numBins_-1), so 36 bins are π/35 apart. The
        /// setter reallocates bins_ only when the count changes.
        /// </summary>
        private int numBins_ = 36;  // => 5 deg resolution
        internal int NumberOfBins
        {
            get
            {
                return numBins_;
            }
            set
            {
                if (numBins_ != value)
                {
                    numBins_ = value;
                    bins_ = new BinData[numBins_];
                }
            }
        }

        internal PlumbLineCorrectionOptimizer(LensDistortion lenDist)
        {
            lensDistortion_ = lenDist;
            bins_ = new BinData[numBins_];
        }

        // \brief Optimize the camera lens transformation parameters to fit the given lines.
        //
        // \param lines The detected lines in the input image.
        // \param numLines The number of lines in 'lines'.
        // \param iterations The number of optimization iterations
        // \param optimizationRange The distortion parameters k1 and k2 are optimized between 0+-optimizationRange
        // \param manualMode Do not optimize, take k1 and k2 as they are
        // \paran k1 Input radial distortion parameter. Returns optimized value
        // \paran k2 Input radial distortion parameter. Returns optimized value
        // This method optimizes the radial distortion correction parameters k1 and k2 of
        // a transformation from distorted to undistorted coordinates.
        // As the search range you can set the parameter 'optimizationRange' to limit the search space to
        // 0+-optimizationRange around the input parameters.
        // The 'ignoreK2' flag of this class indicates if k2 is optimized too.
        // After optimization the values of k1 and k2 are returned.
        internal bool Optimize(Ixdalin.SelfCalibration.Line[] lines, int numLines, int iterations, double optimizationRange, bool manualMode, ref double k1, ref double k2)
        {
            lines_ = lines;
            numLines_ = numLines;

            // Evaluates at the given k1 and k2 so bins and overlay are current; this also writes
            // them into the lens distortion. Returns false so the caller does not copy them back.
            if (manualMode)
            {
                calculate1dHoughSpace(k1, k2);
                updateBins();
                return false;
            }
            double dk1 = optimizationRange;
            double dk2 = optimizationRange;

            // Keeps the lower bound and the start positive, because calculate1dHoughSpace ignores
            // negative values. Example: k1 0.1 with range 0.2 searches 1e-10 to 0.3, and the top
            // is capped at MaximumDistortion.
            double minK = 0.0000000001;
            double maxK = MaximumDistortion;

            double[] kmin = new double[2] { Math.Max(k1 - dk1, minK), Math.Max(k2 - dk2, minK) };
            double[] kmax = new double[2] { Math.Min(k1 + dk1, maxK), Math.Min(k2 + dk2, maxK) };

            double[] kstart = new double[2] { Math.Max(k1, minK), Math.Max(k2, minK), };

            // With K2 ignored, EvaluateUnsafe passes k2 = 0, so the lens distortion's K2 is set to
            // zero while optimising.
            n_par_ = ignoreK2_ ? 1 : 2; // ignore k2 or not
            n_dat_ = n_par_; // number of observations to optimize = number of parameters
            fjac_ = new double[n_dat_ * n_par_]; // double d[lenght_of_d]

            int retval = Iterate(n_dat_, n_par_, ref kstart, ref fjac_, kmin, kmax, iterations, true);

            // Only a return of 2 copies results out; any other value leaves k1 and k2 as they came
            // in.
            if (retval == 2)
            {
                k1 = kstart[0];
                if (n_par_ > 1)
                {
                    k2 = kstart[1];
                }
                return true;
            }
            return false;
        }

        // \brief Fill angles_ with the angles of the undistorted lines.
        //
        // \param k1 Radial distortion adjustment parameter
        // \param k2 Radial distortion adjustment parameter
        // The parameters k1 and k2 are given as doubles, negative parameters are ignored.
        // The parameter values are set in the lens_distortion class and the calculated
        // angles are saved in the class variable angles_.
        private void calculate1dHoughSpace(double k1, double k2)
        {
            if (k1 >= 0)
            {
                lensDistortion_.K1 = k1;
            }
            if (k2 >= 0)
            {
                lensDistortion_.K2 = k2;
            }

            angles_ = new Line[numLines_];
            // Stays 0 unless weighting is on.
            maxDist_ = 0;
            double ax, ay, bx, by;
            double dirx, diry, l, val, px, py, zx, zy, distance;
            // CenterX and CenterY map -1..1 to 0..Width and 0..Height. Example: Width 640 and
            // CenterX 0.1 give 352.
            double ctrx = (lensDistortion_.Width + lensDistortion_.CenterX * lensDistortion_.Width) * 0.5;
            double ctry = (lensDistortion_.Height + lensDistortion_.CenterY * lensDistortion_.Height) * 0.5;
            for (int i = 0; i < numLines_; i++)
            {
                Ixdalin.SelfCalibration.Line l2 = lines_[i];
                lensDistortion_.TransformPixel(l2.a.X, l2.a.Y, out ax, out ay);
                lensDistortion_.TransformPixel(l2.b.X, l2.b.Y, out bx, out by);

                // normalize direction calculate the angle
                dirx = ax - bx;
                diry = ay - by;
                l = Math.Sqrt(dirx * dirx + diry * diry);
                // acos(-diry/l) lies in [0, π]. A vertical line gives 0 or π, a horizontal one
                // π/2. Reversing the end order turns θ into π - θ.
                val = -diry / l;
                angles_[i].angle = Math.Acos(val);

                if (weightByDistanceToCenter_)
                {
                    // distance of the line to the distortion center
                    ax -= ctrx;
                    ay -= ctry;
                    bx -= ctrx;
                    by -= ctry;
                    // Distance from the origin to the infinite line through the shifted ends. px
                    // projects -a onto the unit direction, and z is the foot of the perpendicular.
                    dirx = ax - bx;
                    diry = ay - by;
                    l = Math.Sqrt(dirx * dirx + diry * diry);
                    dirx /= l;
                    diry /= l;
                    px = -ax * dirx + -ay * diry;
                    zx = ax + dirx * px;
                    zy = ay + diry * px;
                    distance = Math.Sqrt(zx * zx + zy * zy);
                    angles_[i].distance = distance;
                    if (distance > maxDist_)
                    {
                        maxDist_ = distance;
                    }
                }
            }
        }

        // \brief Calculate the 1d - hough - space using the values in angles_.
        //
        // \param [in, out] angles_. Array of the angles in input lines.
        // \return sum Calculated 1d - hough - space.
        // This function calculates the "hough space" of the line angles. First the angles
        // are split and distributed into numBins_ bins (see TransformUndistortEdges but bins
        // instead of angle_hist) and then the entropy is updated using the probabilities of
        // the angles in the bins (like in hough space). If the optimization only takes the
        // line angles into account the function "updateBins" is sufficient. If using the
        // additional weights by distance to the center (weights given in experimental flag
        // "weightByDistanceToCenter_") then the function "calculate1dHoughSpace" must be
        // called before "updateBins".
        private double updateBins()
        {
            int i;
            // NullOut
            for (i = 0; i < numBins_; i++)
            {
                bins_[i].num = 0;
            }

            // Dividing by numBins_ - 1 puts angle π exactly on the last bin. With 36 bins the step
            // is about 0.0898 rad.
            double stepLength = Math.PI / (numBins_ - 1);

            // distribute numbers instead of casting to integer
            for (i = 0; i < numLines_; i++)
            {
                double angle = angles_[i].angle;
                double calcIndex = 0.0;
                calcIndex = angle / stepLength;
                // Linear split between neighbouring bins. Example: angle 0.5 gives calcIndex 5.57,
                // so bin 5 gets 0.43 and bin 6 gets 0.57.
                int index = (int)(calcIndex);
                double remain = calcIndex - index;

                double weightDouble = 1.0;
                if (weightByDistanceToCenter_)
                {
                    // Weighting only shrinks the share sent to the next bin, so each line still
                    // adds exactly 1 in total. A line at maxDist_ goes wholly into the lower bin.
                    double ratio = angles_[i].distance / maxDist_;
                    weightDouble = (1.0 - ratio);
                    remain *= weightDouble;
                }


                // keep integer part in bin at index
                bins_[index].num += (1.0 - remain);

                // keep the fractional part in the next higher bin
                if (index + 1 < numBins_)
                {
                    ++index;
                }
                else
                {
                    // Past the last bin the share wraps to bin 0, since angles 0 and π are the
                    // same direction.
                    index = 0;
                }
                bins_[index].num += remain;
            }

            cost_ = 0;
            for (i = 0; i < numBins_; i++)
            {
                // Probabilities sum to 1 when numLines_ > 0. With no lines every probability is
                // NaN, fails the > 0 test, and cost stays 0.
                double probability = bins_[i].num / numLines_;
                bins_[i].probability = probability;

                if (probability > 0)
                {
                    bins_[i].cost = probability * Math.Log(probability, 2);
                }
                else
                {
                    bins_[i].cost = 0;
                }
                cost_ += bins_[i].cost;
            }
            // Entropy in bits. It is 0 when all lines share one bin and log2 36 ≈ 5.17 when they
            // are spread evenly over 36 bins. Lower means more concentrated angles.
            cost_ = -cost_;

            return cost_;
        }

        // \brief Optimization function for the levenberg marquardt optimization.
        //
        // The function first calls calculate1dHoughSpace to fill the class internal
        // variable angles_ with the angles of the (undistorted) input lines. Second the
        // the cost value is calculated by self cost-function: "updateBins".
        // 
        // However, to have a square optimization function this implementation returns 
        // the squared cost value to the levenberg marquardt function (see fvec)
        protected override unsafe bool EvaluateUnsafe(double* param, int m_dat, double* fvec)
        {
            double k1 = param[0];
            double k2 = n_par_ > 1 ? param[1] : 0;
            // A NaN parameter reports failure before it can be written into the lens distortion.
            if (double.IsNaN(k1) || double.IsNaN(k2))
            {
                return false;
            }
            calculate1dHoughSpace(k1, k2);
            double cost = updateBins();
            // Every residual gets the same squared entropy, and n_dat_ equals n_par_.
            for (int k = 0; k < n_dat_; ++k)
            {
                fvec[k] = (cost * cost); // a square optimization function
            }
            return true;
        }

        // \brief Draw the input lines distorted according the new k1 and k2 (debug purposes)
        //
        internal void DrawOverlay(Graphics overlay)
        {
            // Uses lines_ from the last Optimize and the K1 and K2 currently in the lens
            // distortion. Before the first call numLines_ is 0 and nothing is drawn.
            for (int i = 0; i < numLines_; ++i)
            {
                Ixdalin.SelfCalibration.Line l = lines_[i];
                double ax, ay, bx, by;
                lensDistortion_.TransformPixel(l.a.X, l.a.Y, out ax, out ay);
                lensDistortion_.TransformPixel(l.b.X, l.b.Y, out bx, out by);

                overlay.DrawLine(Pens.Red, (float)ax, (float)ay, (float)bx, (float)by);
            }
        }

        internal static readonly double MaximumDistortion = 0.5;

        private struct BinData
        {
            internal double probability;
            internal double num;
            internal double cost;
        }
        private BinData[] bins_ = null;

        private double[] fjac_;  // jacobian
        /// <summary>
        /// Shadows Ixdalin.SelfCalibration.Line, which is why the input line type is written fully
        /// qualified.
        /// </summary>
        private struct Line
        {
            internal double angle;

            internal double distance; // distance from distortion center (ctr)
        }
        private Line[] angles_ = null;

        private double cost_; // cost function
        private double maxDist_; // maximum distance (for weighting between 0 - 1)

        private LensDistortion lensDistortion_;

        private Ixdalin.SelfCalibration.Line[] lines_ = null;
        private int numLines_;

        internal LineParameterizer lineParameterizer_;

        private int n_par_; // number of parameters to optimize (e.g. 2)
        private int n_dat_; // number of data points used to construct the measurement (e.g. 50, set to same as n_par_)
    }
}
