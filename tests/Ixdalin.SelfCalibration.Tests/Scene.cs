using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Ixdalin.SelfCalibration.Tests
{
    /// <summary>
    /// Renders a synthetic camera image: a ground grid with posts at its crossings, seen through a
    /// pinhole camera of known focal length, pan and tilt. Its edges run to three orthogonal
    /// vanishing points.
    /// </summary>
    internal static class Scene
    {
        internal const int Width = 704;
        internal const int Height = 576;

        internal static Bitmap Render(double focal, double panDeg, double tiltDeg)
        {
            Bitmap image = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            double pan = panDeg * Math.PI / 180, tilt = tiltDeg * Math.PI / 180;
            double[] camera = { 0, 6, -14 };
            using (Graphics g = Graphics.FromImage(image))
            using (Pen pen = new Pen(Color.Black, 3))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                for (int i = -5; i <= 5; i++)
                {
                    Draw(g, pen, focal, pan, tilt, camera, new double[] { i * 2, 0, -10 }, new double[] { i * 2, 0, 10 });
                    Draw(g, pen, focal, pan, tilt, camera, new double[] { -10, 0, i * 2 }, new double[] { 10, 0, i * 2 });
                }
                for (int i = -2; i <= 2; i++)
                {
                    for (int k = -2; k <= 2; k++)
                    {
                        Draw(g, pen, focal, pan, tilt, camera, new double[] { i * 4, 0, k * 4 }, new double[] { i * 4, 4, k * 4 });
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// A frontal view of a wall of horizontal and vertical lines (plumb lines).
        /// </summary>
        internal static Bitmap Wall()
        {
            Bitmap image = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(image))
            using (Pen pen = new Pen(Color.Black, 3))
            {
                g.Clear(Color.White);
                for (int x = 32; x < Width; x += 64) g.DrawLine(pen, x, 0, x, Height);
                for (int y = 32; y < Height; y += 64) g.DrawLine(pen, 0, y, Width, y);
            }
            return image;
        }

        private static void Draw(Graphics g, Pen pen, double f, double pan, double tilt, double[] c, double[] a, double[] b)
        {
            double[] pa = ToCamera(a, c, pan, tilt), pb = ToCamera(b, c, pan, tilt);
            const double near = 0.5;
            if (pa[2] < near && pb[2] < near) return;
            if (pa[2] < near || pb[2] < near)
            {
                double t = (near - pa[2]) / (pb[2] - pa[2]);
                double[] m = { pa[0] + t * (pb[0] - pa[0]), pa[1] + t * (pb[1] - pa[1]), near };
                if (pa[2] < near) pa = m; else pb = m;
            }
            g.DrawLine(pen, Project(pa, f), Project(pb, f));
        }

        /// <summary>Image position of a scene point.</summary>
        internal static PointF ImagePoint(double focal, double panDeg, double tiltDeg, double x, double y, double z)
        {
            return Project(ToCamera(new double[] { x, y, z }, new double[] { 0, 6, -14 }, panDeg * Math.PI / 180, tiltDeg * Math.PI / 180), focal);
        }

        private static double[] ToCamera(double[] p, double[] c, double pan, double tilt)
        {
            double x = p[0] - c[0], y = p[1] - c[1], z = p[2] - c[2];
            // pan about the vertical axis, then tilt down about the camera's x axis
            double x1 = Math.Cos(pan) * x - Math.Sin(pan) * z;
            double z1 = Math.Sin(pan) * x + Math.Cos(pan) * z;
            double y2 = Math.Cos(tilt) * y + Math.Sin(tilt) * z1;
            double z2 = -Math.Sin(tilt) * y + Math.Cos(tilt) * z1;
            return new double[] { x1, y2, z2 };
        }

        private static PointF Project(double[] p, double f)
        {
            return new PointF((float)(Width / 2.0 + f * p[0] / p[2]), (float)(Height / 2.0 - f * p[1] / p[2]));
        }
    }
}

namespace Ixdalin.SelfCalibration.Tests
{
    internal static class Distortion
    {
        /// <summary>
        /// Barrel-distorts an image with the radial model of LensDistortion: the distorted pixel d
        /// shows the straight image at d * (1 + k1 * r²), r in units of half the width.
        /// </summary>
        internal static Bitmap Barrel(Bitmap straight, double k1)
        {
            int w = straight.Width, h = straight.Height;
            Bitmap result = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            BitmapData src = straight.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData dst = result.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte[] s = new byte[src.Stride * h];
            byte[] d = new byte[dst.Stride * h];
            System.Runtime.InteropServices.Marshal.Copy(src.Scan0, s, 0, s.Length);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    double nx = (2.0 * x - w) / w, ny = (2.0 * y - h) / w;
                    double f = 1 + k1 * (nx * nx + ny * ny);
                    int sx = (int)Math.Round((nx * f * w + w) / 2), sy = (int)Math.Round((ny * f * w + h) / 2);
                    for (int c = 0; c < 3; c++)
                    {
                        d[y * dst.Stride + x * 3 + c] = sx >= 0 && sy >= 0 && sx < w && sy < h ? s[sy * src.Stride + sx * 3 + c] : (byte)255;
                    }
                }
            }
            System.Runtime.InteropServices.Marshal.Copy(d, 0, dst.Scan0, d.Length);
            straight.UnlockBits(src);
            result.UnlockBits(dst);
            return result;
        }
    }
}
