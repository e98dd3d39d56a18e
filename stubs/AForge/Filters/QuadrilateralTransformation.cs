// Stand-in for AForge.Imaging.Filters.QuadrilateralTransformation (library not served): maps the
// quadrilateral (corners in order top-left, top-right, bottom-right, bottom-left) of the source
// onto a new rectangular image through a projective transform, with bilinear sampling.
using System;
using System.Collections.Generic;
using System.Drawing;
using MathNet.Numerics.LinearAlgebra;

namespace AForge.Imaging.Filters
{
    public class QuadrilateralTransformation
    {
        private List<IntPoint> corners_;
        private int newWidth_;
        private int newHeight_;

        public QuadrilateralTransformation(List<IntPoint> sourceQuadrilateral, int newWidth, int newHeight)
        {
            corners_ = sourceQuadrilateral;
            newWidth_ = newWidth;
            newHeight_ = newHeight;
        }

        public List<IntPoint> SourceQuadrilateral { get { return corners_; } set { corners_ = value; } }

        public int NewWidth { get { return newWidth_; } set { newWidth_ = value; } }

        public int NewHeight { get { return newHeight_; } set { newHeight_ = value; } }

        public Bitmap Apply(Bitmap image)
        {
            if (corners_ == null || corners_.Count != 4)
            {
                throw new ArgumentException("The quadrilateral needs four corners.");
            }
            PixelBuffer src = PixelBuffer.FromBitmap(image, false);
            PixelBuffer dst = new PixelBuffer(newWidth_, newHeight_, src.Format);
            double[] H = Homography(newWidth_ - 1, newHeight_ - 1);
            int bpp = src.BytesPerPixel;
            for (int y = 0; y < newHeight_; y++)
            {
                for (int x = 0; x < newWidth_; x++)
                {
                    double w = H[6] * x + H[7] * y + 1.0;
                    double sx = (H[0] * x + H[1] * y + H[2]) / w;
                    double sy = (H[3] * x + H[4] * y + H[5]) / w;
                    if (sx < 0 || sy < 0 || sx > src.Width - 1 || sy > src.Height - 1) continue;
                    int x0 = (int)sx, y0 = (int)sy;
                    int x1 = Math.Min(x0 + 1, src.Width - 1), y1 = Math.Min(y0 + 1, src.Height - 1);
                    double fx = sx - x0, fy = sy - y0;
                    int d = y * dst.Stride + x * bpp;
                    for (int c = 0; c < bpp; c++)
                    {
                        double v = (1 - fy) * ((1 - fx) * src.Data[y0 * src.Stride + x0 * bpp + c] + fx * src.Data[y0 * src.Stride + x1 * bpp + c])
                                 + fy * ((1 - fx) * src.Data[y1 * src.Stride + x0 * bpp + c] + fx * src.Data[y1 * src.Stride + x1 * bpp + c]);
                        dst.Data[d + c] = (byte)(v + 0.5);
                    }
                }
            }
            return dst.ToBitmap();
        }

        /// <summary>Projective map from the destination rectangle (0,0)-(w,h) to the source corners.</summary>
        private double[] Homography(double w, double h)
        {
            double[,] from = { { 0, 0 }, { w, 0 }, { w, h }, { 0, h } };
            Matrix<double> A = Matrix<double>.Build.Dense(8, 8);
            Vector<double> b = Vector<double>.Build.Dense(8);
            for (int i = 0; i < 4; i++)
            {
                double x = from[i, 0], y = from[i, 1];
                double u = corners_[i].X, v = corners_[i].Y;
                A.SetRow(2 * i, new double[] { x, y, 1, 0, 0, 0, -u * x, -u * y });
                A.SetRow(2 * i + 1, new double[] { 0, 0, 0, x, y, 1, -v * x, -v * y });
                b[2 * i] = u;
                b[2 * i + 1] = v;
            }
            return A.Solve(b).ToArray();
        }
    }
}
