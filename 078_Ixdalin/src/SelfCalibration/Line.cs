/*
 * Represents a 2D segment from a to b with a cached length, and supports ordering, merging
 * near-duplicate segments and computing intersections. The cached length len is -1 until it is
 * known; the point constructor sets it, while the empty constructor leaves it for CompareTo to
 * compute lazily. userLine changes the ordering so that user lines come first.
 */
using System;

namespace Ixdalin.SelfCalibration
{
public class Line: IComparable<Line>
{
  public enum IntersectResult 
  {
    PARALLEL,
    INTERESECTING_OUTSIDE,
    INTERESECTING,
  }

  public Line(PointD x, PointD y)
  {
    a = x;
    b = y;
    CalcLen();
  }

  public Line()
  {
    len = -1;
  }

  public override string ToString()
  {
    return "len=" + len;
  }

  private void CalcLen() {
    double dx = a.X - b.X;
    double dy = a.Y - b.Y;
    len = Math.Sqrt(dx * dx + dy * dy);
  }

  /// <summary>
  /// Sorts user lines before other lines, then orders by length from longest to shortest. Example:
  /// len 5 against other.len 3 returns -1, so this line sorts first.
  /// </summary>
  public int CompareTo(Line other)
  {
    if (other == this)
    {
      return 0;
    }
    if (len < 0) {
      CalcLen();
    }
    if (other.len < 0) {
      other.CalcLen();
    }
    if (other.userLine && !userLine)
    {
      return 1;
    }
    if (userLine && !other.userLine)
    {
      return -1;
    }
    return other.len != len ? (other.len > len) ? 1 : -1 : 0;
  }
  /// <summary>
  /// Compares a with a and b with b, so the same segment stored in reverse order does not match.
  /// When the lengths and both endpoint pairs are within the threshold, it returns a new line
  /// through the midpoints, otherwise null. Example: a at (0,0) and other.a at (2,0) give a merged
  /// a at (1,0).
  /// </summary>
  public Line CompareTo(Line other, double threshold)
  {
    double lendiff = Math.Abs(other.len - len);
    if (lendiff < threshold)
    {
      double adx = a.X - other.a.X;
      double ady = a.Y - other.a.Y;
      double a_dist = (float) Math.Sqrt(adx * adx + ady * ady);
      if (a_dist < threshold)
      {
        double bdx = b.X - other.b.X;
        double bdy = b.Y - other.b.Y;
        double b_dist = Math.Sqrt(bdx * bdx + bdy * bdy);
        if (b_dist < threshold)
        {
          Line l = new Line(
              new PointD(
                a.X - adx / 2,
                a.Y - ady / 2),
              new PointD(
                b.X - bdx / 2,
                b.Y - bdy / 2));
          return l;
        }
      }
    }
    return null;
  }
  /// <summary>
  /// The division by len cancels in the ratio, which is dy/dx of the direction. A vertical line
  /// returns 1 instead of an infinite slope. Example: (0,0) to (2,4) gives 2.
  /// </summary>
  public double GetSlope()
  {
    double dx = (b.X - a.X) / len;
    double dy = (b.Y - a.Y) / len;
    if (dx == 0)
    {
      return 1;
    }
    return dy / dx;
  }
  /*
   * returns how the lines intersect
   * Sets the parameter "intersection" to the intersection point unless the lines are parallel
   */
  public IntersectResult Intersect(Line other_line, out PointD intersection)
  {
    return Intersect(other_line, -1, out intersection);
  }
  /*
   * returns how the lines intersect, INTERESECTING only if inside both lines +/- threshold
   * Sets the parameter "intersection" to the intersection point unless the lines are parallel
   */
  public IntersectResult Intersect(Line other_line, double threshold, out PointD intersection)
  {
    intersection = PointD.Empty;

    double deltaACy = other_line.b.Y - other_line.a.Y;
    double deltaDCx = other_line.b.X - other_line.a.X;
    double deltaBAx = b.X - a.X;
    double deltaBAy = b.Y - a.Y;
    double denominator = deltaACy * deltaBAx - deltaDCx * deltaBAy;
    double deltaCAx = a.X - other_line.a.X;
    double deltaCAy = a.Y - other_line.a.Y;
    double numerator = deltaDCx * deltaCAy - deltaACy * deltaCAx;

    if (Math.Abs(denominator) < float.Epsilon)
    {
      return IntersectResult.PARALLEL;
    }

    double t = numerator / denominator;
    intersection.X = a.X + t * deltaBAx;
    intersection.Y = a.Y + t * deltaBAy;

    if (threshold >= 0)
    {
      // The threshold is in parameter units, as a fraction of each segment's length, not in
      // coordinate units.
      if (t < -threshold || t > (1 + threshold))
      {
        return IntersectResult.INTERESECTING_OUTSIDE;
      }
      // Check if on other line, if not we assume no intersection
      double ucross = deltaBAx * deltaCAy - deltaBAy * deltaCAx;
      double u = ucross / denominator;
      if (u < -threshold || u > (1 + threshold))
      {
        return IntersectResult.INTERESECTING_OUTSIDE;
      }
    }
    return IntersectResult.INTERESECTING;
  }

  public PointD a;
  public PointD b;
  public double len;
  public bool userLine;
}
}
