/*
 * Fits a vanishing point to a set of image line segments by Levenberg-Marquardt least squares,
 * inside a square search box around a starting guess. Optimize sets the box and the iteration
 * count. StartMinimization stores the lines and sizes the Jacobian buffer. The inherited Iterate
 * then calls EvaluateUnsafe, which gets each segment's endpoint offsets from a line through the
 * candidate point. GetCovariance reads the buffer left by that run, so it only works after
 * Optimize.
 */
using System;
using System.Collections.Generic;
using Ixdalin.SelfCalibration.Mathmatics;

namespace Ixdalin.SelfCalibration
{
    internal class OptimalVanishingPointFinder : LevenbergMarquardt
    {
        /// <summary>
        /// Sized segments × 4 × parameter count; it stays null until a minimization has run.
        /// </summary>
        private double[] fjac_;
        List<Line> lines_ = new List<Line>();

        /// <summary>
        /// Each segment gives four residuals, so there are lines.Count * 4 observations. The lines
        /// are kept in lines_ because EvaluateUnsafe receives only the parameters.
        /// </summary>
        private int StartMinimization(List<Line> lines, ref double[] param, double[] min, double[] max, int numIterations)
        {
            lines_ = lines;
            int cols = param.Length;
            fjac_ = new double[lines.Count * 4 * cols];
            return Iterate(lines.Count * 4, cols, ref param, ref fjac_, min, max, numIterations, true);
        }

        internal PointD Optimize(List<Line> lines, PointD start, double range)
        {
            // The box has half-width range around start. The iteration budget is range / 10,
            // truncated: range 100 gives 10 iterations, and any range below 10 gives 0.
            double[] x = new double[] { start.X, start.Y };
            double[] min = new double[] { x[0] - range, x[1] - range };
            double[] max = new double[] { x[0] + range, x[1] + range };
            
            int result = StartMinimization(lines, ref x, min, max, (int)(range / 10));

            // Only result code 2 accepts the fitted point; any other code returns start unchanged.
            if (2 == result)
            {
                return new PointD(x[0], x[1]);
            }

            Ixdalin.SelfCalibration.Mathmatics.LevenbergMarquardt.IterationResultToString(result);
            return start;
        }

        /// <summary>
        /// Writes x and y offsets of endpoint a, then of endpoint b, four per segment. This matches
        /// the observation count set in StartMinimization.
        /// </summary>
        protected override unsafe bool EvaluateUnsafe(double* param, int m_dat, double* fvec)
        {
            for (int i = 0; i < lines_.Count; i++)
            {
                double da, db, dxA, dyA, dxB, dyB;

                CalulateSupportingLineDistance(lines_[i].a.X, lines_[i].a.Y,
                                                lines_[i].b.X, lines_[i].b.Y,
                                                param[0], param[1],
                                                out da,
                                                out db,
                                                out dxA, out dyA, out dxB, out dyB);
                fvec[i * 4 + 0] = dxA;
                fvec[i * 4 + 1] = dyA;
                fvec[i * 4 + 2] = dxB;
                fvec[i * 4 + 3] = dyB;
            }
            return true;
        }

        internal static double CalculateError(double a1, double a2, double b1, double b2,
                                                    double u1, double u2, out double ka, out double kb)
        {
            // Up to sign, S is the cross product (u - a) × (u - b), so after squaring and doubling
            // it equals 2·(T·V - U²).
            double S = b2 * u1 - b1 * u2 - u1 * a2;
            S = S + b1 * 1.0 * a2;
            S = S + u2 * a1;
            S = S - b2 * 1.0 * a1;
            S = 2.0 * (S * S);
            double T, U, V;
            // T = |u - a|², V = |u - b|² and U = (u - a)·(u - b) are the entries of the matrix
            // [[T, U], [U, V]].
            double tmp = (-a2 * 1.0 + u2);
            T = tmp * tmp;
            tmp = (-u1 + 1.0 * a1);
            T = T + tmp * tmp;
            U = (-a2 * 1.0 + u2) * (u2 - b2 * 1.0) + (-u1 + 1.0 * a1) * (b1 * 1.0 - u1);
            tmp = (u2 - b2 * 1.0);
            V = tmp * tmp;
            tmp = (b1 * 1.0 - u1);
            V = V + tmp * tmp;
            tmp = (T - V);
            // The denominator is twice that matrix's larger eigenvalue, so D is its smaller one:
            // the least sum of squared distances of a and b from any line through u. For example,
            // a = (0,0), b = (2,0) and u = (1,0) give S = 0, so D = 0.
            double D = S / (T + V + System.Math.Sqrt(tmp * tmp + 4 * (U * U)));

            // After scaling by S, LAMBDA1 sets the length of the weight pair (ka, kb) and the
            // eigenvector expression sets their ratio. With S = 0 these values are non-finite,
            // which callers avoid by testing D first.
            T /= S;
            U /= S;
            V /= S;
            tmp = (T - V);

            double LAMBDA1 = 0.5 * (T + V + System.Math.Sqrt(tmp * tmp + 4.0 * (U * U)));
            kb = (T - LAMBDA1 - U) / (V - LAMBDA1 - U);
            double sqrtV1PlusKb = System.Math.Sqrt(1.0 + kb * kb);
            ka = 1.0 / sqrtV1PlusKb * LAMBDA1;
            kb = kb / sqrtV1PlusKb * LAMBDA1;

            return D;
        }

        internal static double CalulateSupportingLineDistance(double a1, double a2, double b1, double b2,
                                                                double u1, double u2,
                                                                out double da, out double db,
                                                                out double dxA, out double dyA,
                                                                out double dxB, out double dyB)
        {
            da = db = 0;
            dxA = dxB = dyA = dyB = 0;

            double ka, kb;
            double D = CalculateError(a1, a2, b1, b2, u1, u2, out ka, out kb);
            // u is collinear with the endpoints, so all outputs stay zero.
            if (0 == D)
                return D;

            // The weights blend a and b in homogeneous coordinates into a point (V1, V2, V3). Its
            // cross product with (u1, u2, 1) gives the line A·x + B·y + C = 0 through u.
            double V1 = a1 * ka + b1 * kb;
            double V2 = a2 * ka + b2 * kb;
            double V3 = ka + kb;
            double V4 = 1;
            double A = u2 * V3 - V4 * V2;
            double B = V4 * V1 - u1 * V3;
            double C = u1 * V2 - u2 * V1;

            // This makes (A, B) a unit normal, so V3 is 1 and da, db are signed distances. For
            // example, the line (0, 1, -1) and a = (3, 2) give da = 1, dxA = 0, dyA = 1.
            double hypot = System.Math.Sqrt(A * A + B * B);
            A /= hypot;
            B /= hypot;
            C /= hypot;

            V1 = A * -C;
            V2 = B * -C;
            V3 = A * A + B * B;

            da = (a1 * A + a2 * B + C) / V3;
            db = (b1 * A + b2 * B + C) / V3;

            dxA = A * da;
            dyA = B * da;
            dxB = A * db;
            dyB = B * db;

            return D;
        }

        /// <summary>
        /// Computes op(A)·op(B), with the flags choosing the transposes. A 2×3 A with transposeA
        /// and a 2×2 B yield a 3×2 result.
        /// </summary>
        private static double[,] matrixMultiply(double[,] A, bool transposeA, double[,] B, bool transposeB)
        {
            if (A.GetLength(transposeA?0:1) != B.GetLength(transposeB ? 1 : 0)) {
                throw new ArgumentException("Inner matrix dimensions must agree.");
            }

            int ARows = transposeA ? A.GetLength(1) : A.GetLength(0);
            int BCols = transposeB ? B.GetLength(0) : B.GetLength(1);
            double[,] C = new double[ARows, BCols];

            int innerA = transposeA ? A.GetLength(0) : A.GetLength(1);
            for (int i = 0; i < ARows; i++)
            {
                for (int j = 0; j < BCols; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < innerA; k++)
                    {
                        sum += (transposeA?A[k, i]:A[i, k]) * (transposeB ? B[j, k] : B[k, j]);
                    }
                    C[i, j] = sum;
                }
            }
            return C;
        }


        /// <summary>
        /// Reads the first four Jacobian entries row-major into a 2×2, forms jtᵀ·(0.5·I)·jt and
        /// inverts it. It needs fjac_ from a prior Optimize with at least one segment.
        /// </summary>
        internal double[,] GetCovariance()
        {
            int j = 0, k = 0;
            double eps = 0.5;
            double[,] wa2 = new double[2, 2];
            double[,] jt = new double[2, 2];
            for (int i = 0; i < 4; i++)
            {
                jt[j, k] = fjac_[i];
                if (j == k)
                {
                    wa2[j, k] = eps;
                }
                if (++k == 2)
                {
                    k = 0;
                    j++;
                }
            }

            double[,] temp = matrixMultiply(jt, true, wa2, false);
            jt = matrixMultiply(temp, false, jt, false);


            //Inverse
            double d = jt[0, 0] * jt[1, 1] - jt[1, 0] * jt[0, 1];
            if (0 != d)
            {
                d = 1 / d;            /* if matrix not singular */

                // Inverts by the adjugate, and help keeps the old jt[0,0]; for example,
                // [[2,0],[0,4]] becomes [[0.5,0],[0,0.25]].
                double help = jt[0, 0];
                jt[1, 0] = -jt[1, 0] * d;
                jt[0, 1] = -jt[0, 1] * d;
                jt[0, 0] = jt[1, 1] * d;
                jt[1, 1] = help * d;
            }
            else
            {
                return wa2;
            }

            return jt;
        }
    }
}
