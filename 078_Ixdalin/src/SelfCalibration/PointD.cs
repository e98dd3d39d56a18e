/*
 * Holds a 2D point in double precision and converts to and from the System.Drawing point types;
 * the Serializable attribute lets it be serialized.
 */
using System;

namespace Ixdalin.SelfCalibration
{
  [Serializable()]
  public struct PointD
  {
    private double x_;
    private double y_;

    public static PointD Empty = new PointD(0, 0);

    public double X
    {
      get { return this.x_; }
      set { this.x_ = value; }
    }

    public double Y
    {
      get { return this.y_; }
      set { this.y_ = value; }
    }

    public float Xf
    {
      get { return (float)this.x_; }
    }

    public float Yf
    {
      get { return (float)this.y_; }
    }

    public PointD(double x, double y)
    {
      this.x_ = x;
      this.y_ = y;
    }

    /// <summary>
    /// Returns the squared distance, so (0,0) to (3,4) gives 25; it skips the square root when only
    /// comparing distances.
    /// </summary>
    public double Distance2(PointD other)
    {
      double dx, dy;
      dx = x_ - other.x_;
      dy = y_ - other.y_;
      return dx * dx + dy * dy;
    }

    public double Distance(PointD other)
    {
      return Math.Sqrt(Distance2(other));
    }

    public static explicit operator PointD(System.Drawing.PointF point)
    {
      return new PointD(point.X, point.Y);
    }

    public static explicit operator PointD(System.Drawing.Point point)
    {
      return new PointD(point.X, point.Y);
    }

    /// <summary>
    /// Each coordinate is cast to float, so values beyond float precision are rounded.
    /// </summary>
    public static implicit operator System.Drawing.PointF(PointD point)
    {
      return new System.Drawing.PointF((float)point.x_, (float)point.y_);
    }

    public override string ToString()
    {
      return "Point: " + x_ + " , " + y_;
    }
  }
}
