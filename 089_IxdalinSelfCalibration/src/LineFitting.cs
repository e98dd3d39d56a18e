/*
 * Accumulates points one at a time and keeps running statistics for fitting a line: bounding box,
 * running means with centered sums for correlation, and raw sums for least-squares fits of y on x
 * and x on y. The Check methods report correlation or the smaller covariance eigenvalue as if one
 * more point were added, without changing state. GetStart and GetEnd turn the fit that matches the
 * slope into segment endpoints.
 */
using System;

namespace Ixdalin.SelfCalibration
{
    internal class LineFitting
    {
        internal double n;

        private double slope;
        private double intersept;

        private double slopeY;
        private double interseptY;

        internal double minX, minY;
        internal double maxX, maxY;

        private double Sum_sq_x;
        private double Sum_sq_y;
        private double Sum_coproduct;

        private double Mean_x;
        private double Mean_y;

        private double c_11;
        private double c_12;
        private double c_21;
        private double c_22;

        private double cx;
        private double cy;

        private bool valid = true;

        internal LineFitting()
        {
            Reset();
        }

        /// <summary>
        /// Reset leaves the valid flag untouched.
        /// </summary>
        internal void Reset()
        {
            n = 0.0;
            slope = intersept = slopeY = interseptY = 0.0;
            // Extremes start at opposite limits so the first point sets both min and max.
            minX = minY = double.MaxValue;
            maxX = maxY = double.MinValue;

            Sum_sq_x = Sum_sq_y = Sum_coproduct = Mean_x = Mean_y = 0.0;
            c_11 = c_12 = c_21 = c_22 = 0.0;
            cx = cy = 0.0;
        }

        internal void AddPoint(double x, double y)
        {
            if (x < minX) minX = x;
            if (y < minY) minY = y;
            if (x > maxX) maxX = x;
            if (y > maxY) maxY = y;

            n++; // Number of elements in the data set

            double x1, y1, y2;
            if (n == 1.0)
            {
                Mean_x = x;
                Mean_y = y;
            }
            else
            {
                // The (n−1)/n weight adds the new point to the centered sums using the mean from
                // before this point; for x values 0 then 2, Sum_sq_x gains 2·2·0.5 = 2 and the
                // mean becomes 1.
                double scale = (n - 1.0) / n;
                x1 = x - Mean_x;
                y1 = y - Mean_y;
                Sum_sq_x += x1 * x1 * scale;
                Sum_sq_y += y1 * y1 * scale;
                Sum_coproduct += x1 * y1 * scale;
                Mean_x += x1 / n;
                Mean_y += y1 / n;
            }
            cy += y;
            cx += x;
            c_11 += x * x;
            c_12 += y * x;
            c_22 += y * y;

            // Least-squares y = slope·x + intersept with denominator n·Σx² − (Σx)²; when every x
            // is equal it is zero and the previous fit is kept.
            y1 = n * c_11 - cx * cx;
            if (y1 != 0.0)
            {
                slope = (n * c_12 - cy * cx) / y1;
                intersept = (cy * c_11 - c_12 * cx) / y1;
            }

            // The same fit with axes swapped, x = slopeY·y + interseptY, which stays defined for
            // vertical runs.
            y2 = n * c_22 - cy * cy;
            if (y2 != 0.0)
            {
                slopeY = (n * c_12 - cx * cy) / y2;
                interseptY = (cx * c_22 - c_12 * cy) / y2;
            }
        }
        
        internal double GetEigenvalue()
        {
            double ni = 1.0 / n;
            double meanx = cx * ni;
            double meany = cy * ni;
            double c_x_x = ni * c_11 - meanx * meanx;
            double c_x_y = ni * c_12 - meanx * meany;
            double c_y_y = ni * c_22 - meany * meany;
            // Smaller eigenvalue of the 2×2 covariance matrix, the variance across the main
            // direction; it is zero when all points lie on one line.
            return 1.0 / 2.0 * (c_x_x + c_y_y - Math.Sqrt((c_x_x - c_y_y) * (c_x_x - c_y_y) + 4*(c_x_y*c_x_y)));
        }
        internal double CheckEigenvalue(double x, double y)
        {
            double sumy = cy + y;
            double sumx = cx + x;
            double c11 = c_11 + x * x;
            double c12 = c_12 + x * y;
            double c22 = c_22 + y * y;
            // Works on copies of the sums with (x, y) included, so no field changes.
            double ni = 1.0 / (n + 1.0);
            double meanx = sumx * ni;
            double meany = sumy * ni;
            double c_x_x = ni * c11 - meanx * meanx;
            double c_x_y = ni * c12 - meanx * meany;
            double c_y_y = ni * c22 - meany * meany;
            return 1.0 / 2.0 * (c_x_x + c_y_y - Math.Sqrt((c_x_x - c_y_y) * (c_x_x - c_y_y) + 4 * (c_x_y * c_x_y)));
        }

        internal bool IsInside(double x, double y)
        {
            if (n == 0) return true;
            // Accepts points less than 3 units outside the bounding box on any side; an empty fit
            // accepts every point.
            return x - minX > -3 && maxX - x > -3 && y - minY > -3 && maxY - y > -3;
        }

        internal double GetCorrelation()
        {
            double std_x_y = Math.Sqrt(Sum_sq_x / n);
            double std_y_y = Math.Sqrt(Sum_sq_y / n);
            double cov_x_y = Sum_coproduct / n;

            // No spread on an axis, as with one point or a purely horizontal or vertical run,
            // counts as full correlation.
            if (std_x_y == 0) return 1.0;
            if (std_y_y == 0) return 1.0;
            return cov_x_y / (std_x_y * std_y_y);
        }

        /// <summary>
        /// Correlation as if (x, y) were added, without changing any state.
        /// </summary>
        internal double CheckCorrelation(double x, double y)
        {
            double ni = n / (n + 1.0);
            double x1 = x - Mean_x;
            double y1 = y - Mean_y;
            double Sum_sq_x_n = Sum_sq_x + x1 * x1 * ni;
            double Sum_sq_y_n = Sum_sq_y + y1 * y1 * ni;
            double Sum_coproduct_n = Sum_coproduct + x1 * y1 * ni;
            
            double std_x_y = Math.Sqrt(Sum_sq_x_n / (n + 1.0));
            double std_y_y = Math.Sqrt(Sum_sq_y_n / (n + 1.0));
            double cov_x_y = Sum_coproduct_n / (n + 1.0);

            if (std_x_y == 0) return 1.0;
            if (std_y_y == 0) return 1.0;
            return cov_x_y / (std_x_y * std_y_y);
        }

        private double Evaluate(double x)
        {
            return intersept + x * slope;
        }

        private double EvaluateY(double x)
        {
            return interseptY + x * slopeY;
        }


        internal PointD GetStart()
        {
            double dx = maxX - minX;
            double dy = maxY - minY;
            // A run under 2 units wide or tall starts at the centre of its box's minimum edge
            // along the long axis: a tall run at (mid x, minY), a wide one at (minX, mid y).
            if (dx < 2 || dy < 2)
            {
                if (dx < dy) return new PointD(minX + dx * 0.5, minY);
                else return new PointD(minX, minY + dy * 0.5);
            }

            // Shallow slopes evaluate the y-on-x fit at minX, steeper ones the x-on-y fit at minY;
            // a NaN result or one below double.Epsilon, which includes zero and negatives, falls
            // back to the box edge.
            if (slope > -1 && slope < 1)
            {
                double tmpstart = Evaluate(minX);
                if (double.IsNaN(tmpstart) || tmpstart < double.Epsilon) tmpstart = minY;
                return new PointD(minX, tmpstart);
            }
            else
            {
                double tmpstart = EvaluateY(minY);
                if (double.IsNaN(tmpstart) || tmpstart < double.Epsilon) tmpstart = minX;
                return new PointD(tmpstart, minY);
            }
        }

        internal PointD GetEnd()
        {
            // Same rules as GetStart, applied at the maximum edges.
            double dx = maxX - minX;
            double dy = maxY - minY;
            if (dx < 2 || dy < 2)
            {
                if (dx < dy) return new PointD(maxX - dx * 0.5, maxY);
                else return new PointD(maxX, maxY - dy * 0.5);
            }
            if (slope > -1 && slope < 1)
            {
                double tmpstart = Evaluate(maxX);
                if (double.IsNaN(tmpstart) || tmpstart < double.Epsilon) tmpstart = maxY;
                return new PointD(maxX, tmpstart);
            }
            else
            {
                double tmpstart = EvaluateY(maxY);
                if (double.IsNaN(tmpstart) || tmpstart < double.Epsilon) tmpstart = maxX;
                return new PointD(tmpstart, maxY);
            }
        }

        internal double GetDominantSlope()
        {
            // Shallow lines return the x-on-y slope, so for points exactly on y = 0.5x the result
            // is 2; steeper lines return the y-on-x slope.
            if (slope > -1 && slope < 1)
                return slopeY;
            return slope;
        }

        internal void MarkInvalid(bool invalid)
        {
            valid = !invalid;
        }

        internal bool Valid()
        {
            // True from the fourth AddPoint on unless MarkInvalid(true) has been called.
            return (n > 3) && valid;
        }
    }
}
