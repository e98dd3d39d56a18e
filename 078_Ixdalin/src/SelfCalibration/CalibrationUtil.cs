using System;
using DotNetMatrix;

namespace Ixdalin.SelfCalibration
{
  public class CalibrationUtil
  {
    /// <summary>
    /// Projects onto the nearest orthogonal matrix via U*Vt. W flips the sign of the third axis
    /// when needed so the determinant is +1 rather than a reflection.
    /// </summary>
    public static GeneralMatrix CorrectRotation( GeneralMatrix R )
    {
      SingularValueDecomposition svdR = R.SVD();
      GeneralMatrix W = GeneralMatrix.Identity( 4, 4 );
      GeneralMatrix Vt = svdR.GetV().Transpose();
      GeneralMatrix U = svdR.GetU();

      W.Array[ 2 ][ 2 ] = (U * Vt).Determinant();

      return U * W * Vt;
    }

    /// <summary>
    /// Builds K (with a 1 in [2][3]) times R as a 4x4 view-projection matrix. Returns null if the
    /// multiplication throws, for example on a size mismatch.
    /// </summary>
    public static GeneralMatrix GetTransformationMatrix(GeneralMatrix K, GeneralMatrix R)
    {
      double zero = 1;
      double[][] array = new double[][] { 
        new double[] { K.Array[0][0], K.Array[0][1], K.Array[0][2], 0 },
        new double[] { 0, K.Array[1][1], K.Array[1][2], 0 },
        new double[] { 0, 0, 1, zero },
        new double[] { 0, 0, 0, 1 } };

      GeneralMatrix VP = null;
      try
      {
        VP = new GeneralMatrix(array) * R;
      }
      catch(Exception e)
      {
        System.Diagnostics.Debug.WriteLine(e.ToString());
      }
      
      return VP;
    }

    /// <summary>
    /// Projects the three world unit axes through K*R and offsets them by (cx, cy). Each result is
    /// a 2-element image point. Returns null if the matrix could not be built.
    /// </summary>
    public static double[][] GetProjectedOrthogonalAxis( GeneralMatrix K, GeneralMatrix R, double cx, double cy )
    {
      GeneralMatrix ViewProjectionMatrix = GetTransformationMatrix( K, R );
          
      if ( ViewProjectionMatrix != null)
      {
        double[][] axis = new double[][] 
        { 
          new double[] { 1, 0, 0 , 0 }, 
          new double[] { 0, 1, 0 , 0 }, 
          new double[] { 0, 0, 1 , 0 } 
        };

        for ( int i = 0; i < 3; ++i)
        {
          GeneralMatrix v = new GeneralMatrix(axis[i], 4);
          v = ViewProjectionMatrix * v;
          axis[i] = new double[]{ cx + v.Array[0][0]/v.Array[2][0], 
            cy + v.Array[1][0]/v.Array[2][0]};
        }

        return axis;
      }

      return null;
    }



    /// <summary>
    /// Inverse() will throw on a null result from GetTransformationMatrix.
    /// </summary>
    public static bool ScreenToGroundPlane( GeneralMatrix K, GeneralMatrix R, float px, float py, double cameraHeight, out GeneralMatrix position )
    {
      GeneralMatrix inverseVP = GetTransformationMatrix( K, R ).Inverse();
      return ScreenToGroundPlane( inverseVP, px, py, cameraHeight, out position );
    }

    public static bool ScreenToGroundPlane( GeneralMatrix inverseVP, float px, float py, double cameraHeight, out GeneralMatrix position )
    {
      // Ground plane y = cameraHeight, in the form (a, b, c, d) with a*x + b*y + c*z + d = 0.
      double[] ground = new double[] { 0, 1.0, 0, -cameraHeight };

      GeneralMatrix rayPos, rayDir;
      ComputeRay( inverseVP, px, py, out rayPos, out rayDir );

      double t;
      bool ret = IntersectPlane( rayPos, rayDir, ground, out t );

      // Computed even on a miss; t is then -1 and the position lies behind the ray origin, so
      // callers must check the return value.
      position = rayPos + rayDir.Multiply( t );

      return ret;
    }

    /**
     * Compute a ray into the scene.
     *
     * \param position    return camera position in world coordinates
     * \param direction   return direction of the ray
     * \param inverseVP   inverse view-projection matrix
     * \param px          pixel position x, left edge = 0, in pixels
     * \param py          pixel position y, upper edge = 0, in pixels
     */
    public static void ComputeRay( GeneralMatrix inverseVP, float px, float py, out GeneralMatrix position, out GeneralMatrix direction )
    {

      float mx = (float)px;
      float my = (float)py;
      // The homogeneous origin maps to the camera centre under the inverse transform. The pixel at
      // depth 1 gives a second point on the ray.
      GeneralMatrix near = new GeneralMatrix( new double[] { 0, 0, 0, 1 }, 4 );   // near plane
      GeneralMatrix midpoint = new GeneralMatrix( new double[] { mx, my, 1, 1 }, 4 );     // screen, on the image plane

      position = inverseVP * near;
      GeneralMatrix endpoint = inverseVP * midpoint;
      GeneralMatrix _direction = endpoint - position;

      // Despite its name this holds the length; the direction is normalised over xyz only.
      double invLength = System.Math.Sqrt( _direction.Array[ 0 ][ 0 ] * _direction.Array[ 0 ][ 0 ] + _direction.Array[ 1 ][ 0 ] * _direction.Array[ 1 ][ 0 ] + _direction.Array[ 2 ][ 0 ] * _direction.Array[ 2 ][ 0 ] );
      direction = _direction.Multiply( 1.0 / invLength );
    }

    /**
        * Compute a ray into the scene (different version).
        *
        * \param position    return camera position in world coordinates
        * \param direction   return direction of the ray
        * \param K           camera calibration matrix
        * \param R           rotation matrix that describes the camera orientation
        * \param px          pixel position x, left edge = 0, in pixels
        * \param py          pixel position y, upper edge = 0, in pixels
        */
    public static void ComputeRay( GeneralMatrix K, GeneralMatrix R, float px, float py, out GeneralMatrix position, out GeneralMatrix direction )
    {
      GeneralMatrix inverseVP = GetTransformationMatrix( K, R ).Inverse();
      ComputeRay( inverseVP, px, py, out position, out direction );
    }

    /// <summary>
    /// Intersect a ray with the plane into the screen.
    /// </summary>
    public static bool IntersectPlane( GeneralMatrix rayPos, GeneralMatrix rayDir, double[] plane, out double dist )
    {
      double div = rayDir.Array[ 0 ][ 0 ] * plane[ 0 ] + rayDir.Array[ 1 ][ 0 ] * plane[ 1 ] + rayDir.Array[ 2 ][ 0 ] * plane[ 2 ];
      dist = -1;

      if ( div == 0 ) return false;

      double pos = rayPos.Array[ 0 ][ 0 ] * plane[ 0 ] + rayPos.Array[ 1 ][ 0 ] * plane[ 1 ] + rayPos.Array[ 2 ][ 0 ] * plane[ 2 ];
      dist = -plane[ 3 ] - pos;
      dist = dist / div;

      if ( dist < 0 ) 
        return false;

      return true;
    }


    /// <summary>
    /// Cramer's rule: the y component of the solution of the 3x3 system built from the transposed
    /// view-projection matrix. det_A of 0 gives infinity or NaN.
    /// </summary>
    public static double GetCameraHeight(GeneralMatrix K, GeneralMatrix R)
    {
      GeneralMatrix VP = GetTransformationMatrix(K, R).Transpose();
      GeneralMatrix A = new GeneralMatrix(new double[][]
        { new double[] { VP.Array[0][0], VP.Array[1][0], VP.Array[2][0] },
        new double[] { VP.Array[0][1], VP.Array[1][1], VP.Array[2][1] },
        new double[] { VP.Array[0][2], VP.Array[1][2], VP.Array[2][2] } });

      GeneralMatrix An = new GeneralMatrix(new double[][]
        { new double[] { VP.Array[0][0], VP.Array[2][0], VP.Array[3][0] },
        new double[] { VP.Array[0][1], VP.Array[2][1], VP.Array[3][1] },
        new double[] { VP.Array[0][2], VP.Array[2][2], VP.Array[3][2] } });

      double det_An = An.Determinant();
      double det_A = A.Determinant();

      double y = det_An / det_A;

      return y;
    }
  }

}
