// Stand-in for DotNetMatrix.SingularValueDecomposition (library not served), handing on to MathNet.Numerics.
// U is m x min(m, n) (thin), V is n x n, singular values in decreasing order.
using MathNet.Numerics.LinearAlgebra;

namespace DotNetMatrix
{
    public class SingularValueDecomposition
    {
        private readonly GeneralMatrix u_;
        private readonly GeneralMatrix v_;
        private readonly double[] s_;

        public SingularValueDecomposition(GeneralMatrix arg)
        {
            Matrix<double> a = arg.ToMathNet();
            var svd = a.Svd(true);
            int k = System.Math.Min(a.RowCount, a.ColumnCount);
            u_ = GeneralMatrix.FromMathNet(svd.U.SubMatrix(0, a.RowCount, 0, k));
            v_ = GeneralMatrix.FromMathNet(svd.VT.Transpose());
            s_ = svd.S.ToArray();
        }

        public double[] SingularValues { get { return (double[])s_.Clone(); } }

        public GeneralMatrix GetU()
        {
            return u_.Copy();
        }

        public GeneralMatrix GetV()
        {
            return v_.Copy();
        }

        /// <summary>Two-norm condition number: largest over smallest singular value.</summary>
        public double Condition()
        {
            return s_[0] / s_[s_.Length - 1];
        }
    }
}
