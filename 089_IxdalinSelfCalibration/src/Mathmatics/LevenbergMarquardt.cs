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

            // Box constraints are kept by projecting the parameters into [min, max] before every
            // evaluation, so a start on a bound can still move inwards.
            double[] lower = useBounds ? min : null;
            double[] upper = useBounds ? max : null;
            Func<Vector<double>, Vector<double>, Vector<double>> model = (par, x) =>
                Vector<double>.Build.DenseOfArray(EvaluateOrThrow(Clamp(par.ToArray(), lower, upper), m));
            // Forward differences with the step of the native library: 1e-4 * |p|, at least 1e-6.
            Func<Vector<double>, Vector<double>, Matrix<double>> derivatives = (par, x) =>
            {
                double[] jac = new double[m * n];
                Jacobian(m, n, Clamp(par.ToArray(), lower, upper), upper, jac);
                return Matrix<double>.Build.Dense(m, n, (i, j) => jac[i * n + j]);
            };

            Vector<double> observedX = Vector<double>.Build.Dense(m, i => i);
            Vector<double> observedY = Vector<double>.Build.Dense(m);
            IObjectiveModel objective = ObjectiveFunction.NonlinearModel(model, derivatives, observedX, observedY);
            Vector<double> start = Vector<double>.Build.DenseOfArray(Clamp(p, lower, upper));

            NonlinearMinimizationResult result;
            try
            {
                LevenbergMarquardtMinimizer solver = new LevenbergMarquardtMinimizer(maximumIterations: iterations);
                result = solver.FindMinimum(objective, start);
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

            Clamp(result.MinimizingPoint.ToArray(), lower, upper).CopyTo(p, 0);
            if (fjac != null && fjac.Length >= m * n)
            {
                try
                {
                    Jacobian(m, n, p, upper, fjac);
                }
                catch (OperationCanceledException)
                {
                    return -1;
                }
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
        /// The residuals at p; a failed or cancelled evaluation throws OperationCanceledException.
        /// </summary>
        private unsafe double[] EvaluateOrThrow(double[] p, int m)
        {
            double[] pa = (double[])p.Clone();
            double[] f = new double[m];
            bool ok = false;
            if (!canceled_)
            {
                fixed (double* pp = pa)
                fixed (double* pf = f)
                {
                    ok = EvaluateUnsafe(pp, m, pf);
                }
            }
            if (!ok || canceled_)
            {
                throw new OperationCanceledException();
            }
            return f;
        }

        /// <summary>
        /// Forward-difference Jacobian (m x n, row major) of the residuals at p; the model is
        /// evaluated at p last, so one that keeps state from its evaluations is left at p.
        /// </summary>
        private void Jacobian(int m, int n, double[] p, double[] upper, double[] fjac)
        {
            double[] q = (double[])p.Clone();
            for (int j = 0; j < n; j++)
            {
                double h = Step(p, upper, j);
                q[j] = p[j] + h;
                double[] f1 = EvaluateOrThrow(q, m);
                q[j] = p[j];
                for (int i = 0; i < m; i++)
                {
                    fjac[i * n + j] = f1[i];
                }
            }
            double[] f0 = EvaluateOrThrow(p, m);
            for (int j = 0; j < n; j++)
            {
                double h = Step(p, upper, j);
                for (int i = 0; i < m; i++)
                {
                    fjac[i * n + j] = (fjac[i * n + j] - f0[i]) / h;
                }
            }
        }

        /// <summary>Difference step for parameter j, backwards at an upper bound.</summary>
        private static double Step(double[] p, double[] upper, int j)
        {
            double h = System.Math.Max(System.Math.Abs(1e-4 * p[j]), 1e-6);
            return upper != null && p[j] + h > upper[j] ? -h : h;
        }

        private static double[] Clamp(double[] p, double[] lower, double[] upper)
        {
            double[] q = (double[])p.Clone();
            for (int j = 0; j < q.Length; j++)
            {
                if (lower != null && q[j] < lower[j]) q[j] = lower[j];
                if (upper != null && q[j] > upper[j]) q[j] = upper[j];
            }
            return q;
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
