// Stand-in for DotNetMatrix.GeneralMatrix (library not served): the members that 078 and 089 call.
// Values live in a jagged array (Array hands it out for in-place edits); the numeric work is done by MathNet.Numerics.
using System;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace DotNetMatrix
{
    public class GeneralMatrix
    {
        private readonly double[][] a_;

        public GeneralMatrix(int m, int n)
        {
            a_ = new double[m][];
            for (int i = 0; i < m; i++)
                a_[i] = new double[n];
        }

        /// <summary>Wraps the given rows (no copy).</summary>
        public GeneralMatrix(double[][] a)
        {
            int n = a[0].Length;
            foreach (double[] row in a)
                if (row.Length != n)
                    throw new ArgumentException("All rows must have the same length.");
            a_ = a;
        }

        /// <summary>Builds an m-row matrix from column-packed values.</summary>
        public GeneralMatrix(double[] vals, int m)
        {
            int n = m != 0 ? vals.Length / m : 0;
            if (m * n != vals.Length)
                throw new ArgumentException("Array length must be a multiple of m.");
            a_ = new double[m][];
            for (int i = 0; i < m; i++)
            {
                a_[i] = new double[n];
                for (int j = 0; j < n; j++)
                    a_[i][j] = vals[i + j * m];
            }
        }

        public double[][] Array { get { return a_; } }

        public int RowDimension { get { return a_.Length; } }

        public int ColumnDimension { get { return a_.Length == 0 ? 0 : a_[0].Length; } }

        public double[] ColumnPackedCopy
        {
            get
            {
                int m = RowDimension, n = ColumnDimension;
                double[] vals = new double[m * n];
                for (int i = 0; i < m; i++)
                    for (int j = 0; j < n; j++)
                        vals[i + j * m] = a_[i][j];
                return vals;
            }
        }

        public double GetElement(int i, int j)
        {
            return a_[i][j];
        }

        public static GeneralMatrix Identity(int m, int n)
        {
            return FromMathNet(DenseMatrix.CreateIdentity(Math.Max(m, n)).SubMatrix(0, m, 0, n));
        }

        public GeneralMatrix Copy()
        {
            return FromMathNet(ToMathNet());
        }

        public GeneralMatrix Transpose()
        {
            return FromMathNet(ToMathNet().Transpose());
        }

        /// <summary>Inverse of a square matrix, least-squares (pseudo) solution otherwise.</summary>
        public GeneralMatrix Inverse()
        {
            Matrix<double> m = ToMathNet();
            return FromMathNet(m.RowCount == m.ColumnCount ? m.Inverse() : m.PseudoInverse());
        }

        public double Determinant()
        {
            return ToMathNet().Determinant();
        }

        public GeneralMatrix Multiply(double s)
        {
            return FromMathNet(ToMathNet() * s);
        }

        public GeneralMatrix Multiply(GeneralMatrix b)
        {
            return this * b;
        }

        public SingularValueDecomposition SVD()
        {
            return new SingularValueDecomposition(this);
        }

        public CholeskyDecomposition chol()
        {
            return new CholeskyDecomposition(this);
        }

        public static GeneralMatrix operator *(GeneralMatrix a, GeneralMatrix b)
        {
            if (a.ColumnDimension != b.RowDimension)
                throw new ArgumentException("GeneralMatrix inner dimensions must agree.");
            return FromMathNet(a.ToMathNet() * b.ToMathNet());
        }

        public static GeneralMatrix operator +(GeneralMatrix a, GeneralMatrix b)
        {
            return FromMathNet(a.ToMathNet() + b.ToMathNet());
        }

        public static GeneralMatrix operator -(GeneralMatrix a, GeneralMatrix b)
        {
            return FromMathNet(a.ToMathNet() - b.ToMathNet());
        }

        internal Matrix<double> ToMathNet()
        {
            return DenseMatrix.OfRowArrays(a_);
        }

        internal static GeneralMatrix FromMathNet(Matrix<double> m)
        {
            return new GeneralMatrix(m.ToRowArrays());
        }
    }
}
