using System;
using System.Collections.Generic;
using System.Drawing;


namespace Ixdalin.SelfCalibration
{
  /// <summary>
  /// Mean and population covariance of a 2D point set. Despite the Median names, mx_ and my_ hold
  /// the arithmetic mean.
  /// </summary>
  public struct CovarianceMatrix
  {
    private double mx_;
    private double my_;
    private double cov_;
    private double varX_;
    private double varY_;

    public double VarianceX
    {
      get { return varX_; }
    }

    public double VarianceY
    {
      get { return varY_; }
    }

    public double Covariance
    {
      get { return cov_; }
    }

    public double MedianX
    {
      get { return mx_; }
    }

    public double MedianY
    {
      get { return my_; }
    }

    public PointD Median
    {
      get { return new PointD(mx_, my_); }
    }



    /// <summary>
    /// Valid means a nonzero determinant; collinear or single-point sets give 0 and are rejected.
    /// </summary>
    public bool IsValid()
    {
      double n = GetDeterminant();
      return n != 0;
    }

    public void Init(double x, double y, double varx, double vary, double cov)
    {
      mx_ = x;
      my_ = y;
      varX_ = varx;
      varY_ = vary;
      cov_ = cov;
    }

    public double GetTrace()
    {
      return varX_ + varY_;
    }

    public double GetDeterminant()
    {
      return varX_ * varY_ - cov_ * cov_;
    }

    /// <summary>
    /// Closed-form eigenvalues of the symmetric 2x2 matrix; eigenvalue1 is always the larger one.
    /// </summary>
    public void GetEigenvalues( out double eigenvalue1, out double eigenvalue2 )
    {
      double trace = varX_ + varY_;
      double si = Math.Sqrt( trace * trace / 4.0 + cov_ * cov_ - varX_ * varY_ );
      eigenvalue1 = trace * 0.5 + si;
      eigenvalue2 = trace * 0.5 - si;
    }

    public double GetConditionNumber()
    {
      return GetConditionNumber(false);
    }

    /// <summary>
    /// Computes the condition number for inverse or normally.
    /// </summary>
    public double GetConditionNumber(bool inverse)
    {
      double v1, v2;
      GetEigenvalues(out v1, out v2);
      // A zero eigenvalue gives infinity or NaN, reported as 0 instead.
      double wUpDown =  inverse ? v1 / v2 : v2 / v1;

      if (double.IsInfinity(wUpDown) || 
        double.IsNaN(wUpDown))
        return 0;

      return wUpDown;
    }

    /// <summary>
    /// Fills points[0..n-1] with the 95% confidence ellipse, since 5.99 is the chi-square value for
    /// 2 degrees of freedom. The angle runs 0..2*pi inclusive, so the first and last points
    /// coincide and close the outline. points must hold at least n entries.
    /// </summary>
    public void GetEllipsis(int n, PointF[] points)
    {
      double cov = cov_;
      double varX = varX_;
      double varY = varY_;

      double v1;
      double v2;
      GetEigenvalues(out v1, out v2);

      // Eigenvector components for v1 and v2, normalised to unit length. (cov, v1 - varX) solves
      // (varX - v1)x + cov*y = 0; when it is zero (a diagonal matrix) (v1 - varY, cov) does. The
      // second eigenvector of the symmetric matrix is perpendicular to the first.
      double x = cov;
      double y1 = v1 - varX;
      if (x == 0 && y1 == 0)
      {
        x = v1 - varY;
        y1 = cov;
      }
      if (x == 0 && y1 == 0)
        x = 1; // a multiple of the identity: any direction is an eigenvector
      double mag = Math.Sqrt(x * x + y1 * y1);
      x /= mag;
      y1 /= mag;
      double y2 = x;
      double x3 = -y1;
      mag = Math.Sqrt(x3 * x3 + y2 * y2);
      x3 /= mag;
      y2 /= mag;
      float mod2 = (float)Math.Sqrt(5.99f);

      PointF last = new PointF((float)mx_, (float)my_);
      PointF p = last;
      for (int i = 0; i <= n - 1; i++)
      {
        float r = (float)(2 * i * Math.PI / (float)(n - 1));
        p.X = (float)(mx_ + mod2 * Math.Sqrt(v1) * Math.Sin(r) * x + mod2 * Math.Sqrt(v2) * Math.Cos(r) * x3);
        p.Y = (float)(my_ + mod2 * Math.Sqrt(v1) * Math.Sin(r) * y1 + mod2 * Math.Sqrt(v2) * Math.Cos(r) * y2);

        points[i] = p;
        last = p;
      }
    }

    /// <summary>
    /// The mean must be computed before the variance, because UpdateVariance reads mx_ and my_.
    /// </summary>
    public void Update(List<PointD> points)
    {
      UpdateMedian(points);
      UpdateVariance(points);
    }

    private void UpdateVariance(List<PointD> points)
    {
      cov_ = 0;
      varX_ = 0;
      varY_ = 0;

      foreach (PointD p in points)
      {
        cov_ += (p.X - mx_) * (p.Y - my_);
        varX_ += (p.X - mx_) * (p.X - mx_);
        varY_ += (p.Y - my_) * (p.Y - my_);
      }

      // Divides by N, not N-1. An empty list gives k = infinity, and because each sum is 0 the
      // result is NaN.
      double k = 1f / (double)points.Count;
      cov_ *= k;
      varX_ *= k;
      varY_ *= k;
    }

    private void UpdateMedian(List<PointD> points)
    {
      double heightSum = 0;
      double widthSum = 0;
      foreach (PointD p in points)
      {
        widthSum += p.X;
        heightSum += p.Y;
      }

      // An empty list leaves the previous mean unchanged.
      if (points.Count > 0)
      {
        mx_ = widthSum / points.Count;
        my_ = heightSum / points.Count;
      }
    }


    /// <summary>
    /// Computes the Mahalanobis Distance to the median point.
    /// </summary>
    public bool GetMahalanobisDistance(double x, double y, double chi_square, out double dist)
    {
      dist = Double.NaN;
      // compute the determinant of the variance matrix
      double covValue = cov_;
      double varXValue = varX_;
      double varYValue = varY_;

      double detVar = 0;
      detVar = varXValue * varYValue - covValue * covValue;

      if (detVar == 0)
      {
        // we don't want to deal with this
        return false;
      }

      detVar = 1 / detVar;

      // compute the 2x2 inverse variance matrix
      double Va = varXValue;
      covValue = -covValue * detVar;
      varXValue = varYValue * detVar;
      varYValue = Va * detVar;

      if (Math.Abs(covValue) > 1e-10) // general case
      {
        double diffX = this.mx_ - x;
        double diffY = this.my_ - y;

        // dist^2 = d^T * H^-1 * d a la Mahalanobis, d = 2 x 1
        double a = diffX * varXValue + diffY * covValue;
        double b = diffX * covValue + diffY * varYValue;
        dist = diffX * a + diffY * b;
      }
      else // no correlation, all values except upperleft and lowerright are zero
      {
        double sigma_x = (this.mx_ - x) / Math.Sqrt(varX_);
        double sigma_y = (this.my_ - y) / Math.Sqrt(varY_);
        dist = sigma_x * sigma_x + sigma_y * sigma_y;
      }
      
      // Scaled by the chi-square threshold, so a result below 1 means the point lies inside that
      // confidence region.
      dist = Math.Sqrt(dist / chi_square);

      return dist < 1.0;
    }


  }
}
