// Stand-in for DotNetMatrix.CholeskyDecomposition (library not served), handing on to MathNet.Numerics.
// A = L * L^T for a symmetric positive definite A. Like the library, a matrix that is not
// positive definite gives no exception: the factor is computed on (diagonal terms clamped at 0,
// so its entries may become infinite or NaN), and callers check the result.
using System;

namespace DotNetMatrix
{
    public class CholeskyDecomposition
    {
        private readonly GeneralMatrix l_;

        public CholeskyDecomposition(GeneralMatrix arg)
        {
            try
            {
                l_ = GeneralMatrix.FromMathNet(arg.ToMathNet().Cholesky().Factor);
            }
            catch (ArgumentException)
            {
                l_ = Factor(arg.Array);
            }
        }

        public GeneralMatrix GetL()
        {
            return l_.Copy();
        }

        private static GeneralMatrix Factor(double[][] a)
        {
            int n = a.Length;
            GeneralMatrix result = new GeneralMatrix(n, n);
            double[][] l = result.Array;
            for (int j = 0; j < n; j++)
            {
                double d = 0.0;
                for (int k = 0; k < j; k++)
                {
                    double s = 0.0;
                    for (int i = 0; i < k; i++)
                    {
                        s += l[k][i] * l[j][i];
                    }
                    s = (a[j][k] - s) / l[k][k];
                    l[j][k] = s;
                    d += s * s;
                }
                d = a[j][j] - d;
                l[j][j] = Math.Sqrt(Math.Max(d, 0.0));
            }
            return result;
        }
    }
}
