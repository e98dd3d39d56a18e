using System;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Optimization;
using MathNet.Numerics.Optimization.ObjectiveFunctions;

namespace Ixdalin.SelfCalibration.Mathmatics
{
    /// <summary>
    /// Managed Levenberg-Marquardt optimizer in place of the mixed-mode Mathmatics assembly (031),
    /// which stays out of the build. Derived classes override EvaluateUnsafe to fill the m_dat
    /// residuals for a parameter set; the minimisation of their sum of squares (Jacobian by finite
    /// differences, optional box constraints) is handed on to MathNet.Numerics.
    /// Iterate returns the termination reason: 1 small gradient, 2 small parameter change
    /// (converged), 3 iteration limit, 4 singular matrix, 5 no further reduction,
    /// 6 small residual, 7 invalid function values, -1 failure or cancel.
    /// </summary>
    public class LevenbergMarquardt : IDisposable
    {
        private volatile bool canceled_;

        /// <summary>
        /// Fills fvec with m_dat residuals for the parameters in param; false stops the optimization.
        /// </summary>
        protected virtual unsafe bool EvaluateUnsafe(double* param, int m_dat, double* fvec)
        {
            return false;
        }

        /// <summary>
        /// Minimizes the residuals of EvaluateUnsafe over n parameters starting at p. On return p
        /// holds the best parameters and fjac (m x n, row major) the Jacobian at that point.
        /// </summary>
        public int Iterate(int m, int n, ref double[] p, ref double[] fjac, double[] min, double[] max, int iterations, bool useBounds)
        {
            canceled_ = false;
            if (iterations <= 0)
            {
                return 3;
            }

            bool failed = false;
            Func<Vector<double>, Vector<double>, Vector<double>> model = (par, x) =>
            {
                double[] pa = par.ToArray();
                double[] f = new double[m];
                if (!failed && !canceled_)
                {
                    unsafe
                    {
                        fixed (double* pp = pa)
                        fixed (double* pf = f)
                        {
                            failed = !EvaluateUnsafe(pp, m, pf);
                        }
                    }
                }
                if (failed || canceled_)
                {
                    throw new OperationCanceledException();
                }
                return Vector<double>.Build.DenseOfArray(f);
            };

            Vector<double> observedX = Vector<double>.Build.Dense(m, i => i);
            Vector<double> observedY = Vector<double>.Build.Dense(m);
            IObjectiveModel objective = ObjectiveFunction.NonlinearModel(model, observedX, observedY, null, 1);
            Vector<double> start = Vector<double>.Build.DenseOfArray(p);
            Vector<double> lower = useBounds && min != null ? Vector<double>.Build.DenseOfArray(min) : null;
            Vector<double> upper = useBounds && max != null ? Vector<double>.Build.DenseOfArray(max) : null;

            NonlinearMinimizationResult result;
            try
            {
                LevenbergMarquardtMinimizer solver = new LevenbergMarquardtMinimizer(maximumIterations: iterations);
                result = solver.FindMinimum(objective, start, lower, upper);
            }
            catch (OperationCanceledException)
            {
                return -1;
            }
            catch (ArgumentException)
            {
                return 4;
            }
            catch (ArithmeticException)
            {
                return 4;
            }

            result.MinimizingPoint.ToArray().CopyTo(p, 0);
            if (fjac != null && fjac.Length >= m * n)
            {
                FillJacobian(m, n, p, fjac);
            }

            switch (result.ReasonForExit)
            {
                case ExitCondition.RelativeGradient:
                case ExitCondition.AbsoluteGradient:
                    return 1;
                case ExitCondition.RelativePoints:
                case ExitCondition.BoundTolerance:
                    return 2;
                case ExitCondition.ExceedIterations:
                    return 3;
                case ExitCondition.LackOfProgress:
                    return 5;
                case ExitCondition.Converged:
                    return 6;
                case ExitCondition.InvalidValues:
                    return 7;
                case ExitCondition.ManuallyStopped:
                    return -1;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Forward-difference Jacobian (m x n, row major) of the residuals at p.
        /// </summary>
        private unsafe void FillJacobian(int m, int n, double[] p, double[] fjac)
        {
            double[] f0 = new double[m];
            double[] f1 = new double[m];
            double[] q = (double[])p.Clone();
            fixed (double* pq = q)
            fixed (double* pf0 = f0)
            fixed (double* pf1 = f1)
            {
                if (!EvaluateUnsafe(pq, m, pf0))
                {
                    return;
                }
                for (int j = 0; j < n; j++)
                {
                    double h = 1e-6 * System.Math.Max(1.0, System.Math.Abs(p[j]));
                    q[j] = p[j] + h;
                    bool ok = EvaluateUnsafe(pq, m, pf1);
                    q[j] = p[j];
                    if (!ok)
                    {
                        return;
                    }
                    for (int i = 0; i < m; i++)
                    {
                        fjac[i * n + j] = (f1[i] - f0[i]) / h;
                    }
                }
                // Leaves a model that keeps state from its evaluations at p.
                EvaluateUnsafe(pq, m, pf1);
            }
        }

        /// <summary>
        /// Describes a result code of Iterate.
        /// </summary>
        public static string IterationResultToString(int result)
        {
            switch (result)
            {
                case 1: return "stopped by small gradient";
                case 2: return "stopped by small parameter change";
                case 3: return "stopped by reaching the maximum number of iterations";
                case 4: return "singular matrix, restart from the current parameters with a larger damping";
                case 5: return "no further error reduction is possible";
                case 6: return "stopped by small error";
                case 7: return "stopped by invalid function values";
                default: return "optimization failed or was cancelled";
            }
        }

        /// <summary>
        /// Cancels a running optimization; the next evaluation stops it.
        /// </summary>
        public void Cancel()
        {
            canceled_ = true;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
