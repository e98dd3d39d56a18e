// Stand-in for DotNetMatrix.CholeskyDecomposition (library not served), handing on to MathNet.Numerics.
// A = L * L^T for a symmetric positive definite A.
namespace DotNetMatrix
{
    public class CholeskyDecomposition
    {
        private readonly GeneralMatrix l_;

        public CholeskyDecomposition(GeneralMatrix arg)
        {
            l_ = GeneralMatrix.FromMathNet(arg.ToMathNet().Cholesky().Factor);
        }

        public GeneralMatrix GetL()
        {
            return l_.Copy();
        }
    }
}
