/*
 * Provides static helpers over DotNetMatrix matrices: an SVD-based pseudo-inverse, and conversions
 * between Euler angles, 4x4 homogeneous rotation matrices and quaternions stored as [x, y, z, w].
 * EulerToMatrix and MatrixToEuler share one layout, with sin(attitude) at [1][0], so MatrixToEuler
 * returns {heading, bank, attitude}. QuarternionToMatrix places its w·x terms so that
 * MatrixToQuarternion reads the same signs back. No member keeps state.
 */
using System;
using DotNetMatrix;

namespace Ixdalin.SelfCalibration
{
  public class Util
  {
    public Util()
    {
    }

    /// <summary>
    /// Computes A+ = V · diag(1/σ) · Uᵀ from the SVD of A.
    /// </summary>
    public static GeneralMatrix PseudoInverse(GeneralMatrix A)
    {
      int m = A.RowDimension ;
      int n = A.ColumnDimension ;
      SingularValueDecomposition svd = A.SVD();
      double[] sv = svd.SingularValues;
      // The reciprocal diagonal is sized n x min(m, n) so it sits between V and U^T; only the
      // first min(m, n) singular values are used.
      double[][] _1Sv = new double[n][];
      for (int i = 0; i < n; i++)
      {
        _1Sv[i] = new double[System.Math.Min(m, n)];
        if (i >= m) continue;
        // Values not above Double.Epsilon, the smallest positive double, count as zero and get a
        // reciprocal of 0 instead of infinity.
        if (sv[i] > Double.Epsilon) sv[i] = 1.0 / sv[i]; else sv[i] = 0.0;
        _1Sv[i][i] = sv[i];
      }
      GeneralMatrix pInv = svd.GetV()*new GeneralMatrix(_1Sv); 
      pInv *= svd.GetU().Transpose();
      return pInv;
    }

    public static double[] MatrixToEuler(GeneralMatrix m)
    {
      double[] angles = new double[3];
      // Here sin(attitude) is ±1, so heading and bank turn about the same axis. Only their sum can
      // be recovered, from [0][2] and [2][2], so bank is set to 0.
      if (m.Array[1][0] > 0.999999999)
      {
        angles[0] = System.Math.Atan2(m.Array[0][2], m.Array[2][2]);
        angles[2] = System.Math.PI / 2;
        angles[1] = 0;
      }
      else if (m.Array[1][0] < -0.999999999)
      {
        angles[0] = System.Math.Atan2(m.Array[0][2], m.Array[2][2]);
        angles[2] = -System.Math.PI / 2;
        angles[1] = 0;
      }
      else
      {
        // Heading comes from -[2][0] and [0][0], which equal sin(h)·cos(a) and cos(h)·cos(a); bank
        // comes the same way from [1][2] and [1][1].
        angles[0] = System.Math.Atan2(-m.Array[2][0], m.Array[0][0]);
        angles[2] = System.Math.Asin(m.Array[1][0]);
        angles[1] = System.Math.Atan2(-m.Array[1][2], m.Array[1][1]);
      }
      return angles;
    }

    public static double NormalizeAngle(double angle)
    {
      // Folds angles in [π/2, 2π) into [0, π/2]: 2.5 becomes π−2.5≈0.64, 4.0 becomes 4.0−π≈0.86
      // and 5.0 becomes 2π−5.0≈1.28. Smaller angles, negative ones included, and angles of 2π or
      // more come back unchanged.
      if (angle >= System.Math.PI / 2)
      {
        if (angle < System.Math.PI)
        {
          angle = System.Math.PI - angle;
        }
        else if (angle < 3 * System.Math.PI / 2)
        {
          angle -= System.Math.PI;
        }
        else if (angle < 2 * System.Math.PI)
        {
          angle = System.Math.PI - (angle - System.Math.PI);
        }
        
      }
      return angle;
    }

    public static double[] EulerToQuaternion(double yaw, double pitch, double roll)
    {
      // The formulas use half angles, and the result is laid out as [x, y, z, w] with w at index
      // 3.
      double cy = System.Math.Cos(yaw / 2);
      double sy = System.Math.Sin(yaw / 2);
      double cr = System.Math.Cos(roll / 2);
      double sr = System.Math.Sin(roll / 2);
      double cp = System.Math.Cos(pitch / 2);
      double sp = System.Math.Sin(pitch / 2);

      double cycr = cy*cr;
      double sysr = sy*sr;
      double[] quat = new double[4];
      quat[3] = cycr * cp - sysr * sp;
      quat[0] = cycr * sp + sysr * cp;
      quat[1] = sy * cr * cp + cy * sr * sp;
      quat[2] = cy * sr * cp - sy * cr * sp;

      return quat;
    }

    public static double[] QuaternionToEuler(double[] quat)
    {
      double[] result = new double[3];
      double xx = quat[0] * quat[0];
      double yy = quat[1] * quat[1];
      double zz = quat[2] * quat[2];
      double ww = quat[3] * quat[3];
      // Here length is the squared norm, so the pole tests and the Asin argument also work for a
      // quaternion that is not normalised.
      double length = xx + yy + zz + ww;
      double test = quat[0] * quat[1] + quat[2] * quat[3];
      // Near ±90° attitude, heading comes from x and w alone and bank is set to 0.
      if (test > 0.499999999 * length)
      {
        result[0] = 2 * System.Math.Atan2(quat[0], quat[3]);
        result[1] = System.Math.PI / 2;
        result[2] = 0;
        return result;
      }
      if (test < -0.499999999 * length)
      {
        result[0] = -2 * System.Math.Atan2(quat[0], quat[3]);
        result[1] = -System.Math.PI / 2;
        result[2] = 0;
        return result;
      }
      result[0] = System.Math.Atan2(2 * quat[1] * quat[3] - 2 * quat[0] * quat[2], xx - yy - zz + ww);
      result[1] = System.Math.Asin(2 * test / length);
      result[2] = System.Math.Atan2(2 * quat[0] * quat[3] - 2 * quat[1] * quat[2], -xx + yy - zz + ww);

      return result;
    }

    public static GeneralMatrix EulerToMatrix(double heading, double bank, double attitude)
    {
      double ch = System.Math.Cos(heading);
      double sh = System.Math.Sin(heading);
      double ca = System.Math.Cos(attitude);
      double sa = System.Math.Sin(attitude);
      double cb = System.Math.Cos(bank);
      double sb = System.Math.Sin(bank);

      // The matrix is 4x4 homogeneous: the rotation fills the upper-left 3x3, [3][3] is 1 and the
      // rest of the last row and column is 0.
      double[][] m = new double[4][];
      for (int k = 0; k < 4; k++)
        m[k] = new double[4];

      m[0][0] = ch * ca;
      m[0][1] = sh * sb - ch * sa * cb;
      m[0][2] = ch * sa * sb + sh * cb;
      m[1][0] = sa;
      m[1][1] = ca * cb;
      m[1][2] = -ca * sb;
      m[2][0] = -sh * ca;
      m[2][1] = sh * sa * cb + ch * sb;
      m[2][2] = -sh * sa * sb + ch * cb;
      m[3][3] = 1;
      return new GeneralMatrix(m);
    }

    public static double[] MatrixToQuarternion(GeneralMatrix R)
    {
      double[] q = new double[4];
      // Each component's magnitude comes from the diagonal. Max(0, ...) keeps rounding from
      // passing a small negative number to Sqrt, and w stays non-negative.
      q[3] = 0.5 * System.Math.Sqrt(System.Math.Max(0, 1 + R.Array[0][0] + R.Array[1][1] + R.Array[2][2]));
      q[0] = 0.5 * System.Math.Sqrt(System.Math.Max(0, 1 + R.Array[0][0] - R.Array[1][1] - R.Array[2][2]));
      q[1] = 0.5 * System.Math.Sqrt(System.Math.Max(0, 1 - R.Array[0][0] + R.Array[1][1] - R.Array[2][2]));
      q[2] = 0.5 * System.Math.Sqrt(System.Math.Max(0, 1 - R.Array[0][0] - R.Array[1][1] + R.Array[2][2]));   
      // The signs of x, y and z come from off-diagonal differences; in QuarternionToMatrix's
      // layout, R[1][2]−R[2][1] equals 2·w·x.
      q[0] = q[0] * System.Math.Sign(R.Array[1][2] - R.Array[2][1]);
      q[1] = q[1] * System.Math.Sign(R.Array[2][0] - R.Array[0][2]);
      q[2] = q[2] * System.Math.Sign(R.Array[0][1] - R.Array[1][0]);
      return q;
    }

    public static GeneralMatrix QuarternionToMatrix(double QX, double QY, double QZ, double QW)
    {
      GeneralMatrix R = new GeneralMatrix(4, 4);
      double scale = QX * QX + QY * QY + QZ * QZ + QW * QW;
      // The input is rescaled to unit length unless it is already unit length or all zero; an
      // all-zero input yields the identity rotation.
      if (scale != 1 && scale != 0)
      {
        scale = 1.0 / System.Math.Sqrt(scale);
        QX *= scale;
        QZ *= scale;
        QY *= scale;
        QW *= scale;
      }

      double wx, wy, wz, xx, yy, yz, xy, xz, zz, x2;

      // Calculate coefficients
      x2 = QX + QX;
      double y2_ = QY + QY;
      double z2_ = QZ + QZ;
      xx = QX * x2;   xy = QX * y2_;  xz = QX * z2_;
      yy = QY * y2_;  yz = QY * z2_;  zz = QZ * z2_;
      wx = QW * x2;   wy = QW * y2_;  wz = QW * z2_;

      R.Array[0][0] = 1.0 - (yy + zz);
      R.Array[1][0] = xy - wz;
      R.Array[2][0] = xz + wy;

      R.Array[0][1] = xy + wz;
      R.Array[1][1] = 1.0 - (xx + zz);
      R.Array[2][1] = yz - wx;

      R.Array[0][2] = xz - wy;
      R.Array[1][2] = yz + wx;
      R.Array[2][2] = 1.0 - (xx + yy);

      R.Array[3][3] = 1.0;
      return R;
    }
  }
}
