/*
 * Interactive form for trying a two-dimensional Mahalanobis test on clicked points. Left clicks
 * add sample points and, while fix_ is set, move the centre to their mean; the middle button
 * toggles fix_, other buttons place the centre directly, and moving the mouse moves the test point
 * or, with fix_ cleared and no left button, the centre. Each paint draws the points, colours the
 * test point by CheckDistance, and DebugDraw recomputes the covariance about the centre and
 * outlines the chi-square ellipse. CheckDistance runs before DebugDraw, so it uses the statistics
 * stored by the previous paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration {
  internal partial class MahalanobisTester : Form {

    private Bitmap back_;
    private double cov_;
    private double varX_;
    private double varY_;
    private List<PointF> points_ = new List<PointF>();
    private PointF midPoint_ = PointF.Empty;
    private PointF testPoint_ = PointF.Empty;
    private bool fix_ = true;

    /// <summary>
    /// 5.99 is the 95% quantile of the chi-square distribution with two degrees of freedom; the
    /// trackbar rescales it.
    /// </summary>
    private double chi_square = 5.99;

    internal MahalanobisTester() {
      InitializeComponent();
      Size = new Size(500, 500);
      DoubleBuffered = true;
      // Blank bitmap of the initial form size, drawn under every paint.
      back_ = new Bitmap(Width, Height);
    }

    protected override void OnPaintBackground(PaintEventArgs e) {
      base.OnPaintBackground(e);
      e.Graphics.DrawImage(back_, 0, 0);
    }

    protected override void OnMouseClick(MouseEventArgs e) {
      base.OnMouseClick(e);
      if (e.Button == MouseButtons.Left) {
        points_.Add(new PointF(e.Location.X, e.Location.Y));
        if (fix_) {
          PointF p = PointF.Empty;
          foreach (PointF pp in points_) {
            p.X += pp.X;
            p.Y += pp.Y;
          }
          p.X /= points_.Count;
          p.Y /= points_.Count;
          midPoint_ = p;
        }
      }
      else if (e.Button == MouseButtons.Middle) {
        fix_ = !fix_;
      }
      else {
        midPoint_ = new PointF(e.Location.X, e.Location.Y);
      }
      Invalidate();
    }

    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      if (e.Button != MouseButtons.Left) {
        if (!fix_) {
          midPoint_ = new PointF(e.Location.X, e.Location.Y);
        }
      }
      if (fix_) {
        testPoint_ = new PointF(e.Location.X, e.Location.Y);
      }
      Invalidate();
    }

    /// <summary>
    /// Inverts [[vx, cov], [cov, vy]] in place as (1/det) [[vy, -cov], [-cov, vx]], forms the
    /// squared distance d' * inverse * d and reports whether it is below chi_square; the square
    /// root and division only rescale that comparison. A singular matrix with nonzero covariance
    /// counts as outside.
    /// </summary>
    private bool CheckDistance(PointF p) {
      double cov = cov_;
      double vx = varX_;
      double vy = varY_;
      double det = 0;

      det = vx * vy - cov * cov;
      double temp;
      if (det != 0) {
        det = 1 / det;
        temp = vx;
        cov *= -det;
        vx = vy * det;
        vy = temp * det;
      }
      else if (Math.Abs(cov) > 0.0000000001) {
        return false;
      }
      double dis2 = 0;
      if (Math.Abs(cov) > 0.0000000001) {
        double dx = midPoint_.X - p.X;
        double dy = midPoint_.Y - p.Y;
        double xx = dx * vx + dy * cov;
        double xy = dx * cov + dy * vy;
        dis2 = dx * xx + dy * xy;
      }
      else {
        // Near-zero covariance uses the stored variances per axis: variances 4 and 9 with offset
        // (2, 3) give 1 + 1 = 2, inside the 5.99 bound.
        double x = (midPoint_.X - p.X) / Math.Sqrt(varX_);
        double y = (midPoint_.Y - p.Y) / Math.Sqrt(varY_);
        dis2 = x * x + y * y;
      }
      dis2 = Math.Sqrt((double)dis2 / chi_square);
      return dis2 < 1;
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      foreach (PointF p in points_) {
        e.Graphics.FillRectangle(Brushes.Blue, p.X - 3, p.Y - 3, 6, 6);
      }
      e.Graphics.FillRectangle(CheckDistance(testPoint_) ? Brushes.Green : Brushes.Red, testPoint_.X - 3, testPoint_.Y - 3, 6, 6);

      if (midPoint_ != PointF.Empty) {
        e.Graphics.FillRectangle(Brushes.LightBlue, midPoint_.X - 3, midPoint_.Y - 3, 6, 6);
      }

      DebugDraw(e.Graphics, midPoint_);
    }

    /// <summary>
    /// Statistics are taken about test, the centre, not about the points' own mean, divided by n
    /// and kept in the fields for the next CheckDistance.
    /// </summary>
    private void DebugDraw(Graphics overlay, PointF test) {
      int n = points_.Count;

      PointF m = test;
      cov_ = 0;
      varX_ = 0;
      varY_ = 0;
      foreach (PointF p in points_) {
        cov_ += (p.X - m.X) * (p.Y - m.Y);
        varX_ += (p.X - m.X) * (p.X - m.X);
        varY_ += (p.Y - m.Y) * (p.Y - m.Y);
      }

      if (n > 1) {
        double scale = 0;
        scale = 1.0 / n;
        cov_ *= scale;
        varX_ *= scale;
        varY_ *= scale;

        double xpy = varX_ + varY_;
        // Eigenvalues are half the trace plus or minus lm; the radicand equals ((varX - varY)/2)^2
        // + cov^2, so it is never negative. Variances 4 and 1 with cov 0 give lm 1.5, l0 4, l1 1.
        double lm = Math.Sqrt(xpy * xpy / 4 + cov_ * cov_ - varX_ * varY_);

        double l0 = 0.5 * xpy + lm;
        double l1 = 0.5 * xpy - lm;

        double lx = 0.0;
        double ly = 0.0;
        double llen = 1;
        lx = cov_;
        // An eigenvector is (cov, l - varX) or (l - varY, cov), picked by the larger of those two
        // differences to avoid a near-zero vector; an all-zero result falls back to an axis.
        ly = l0 - varX_;
        if (Math.Abs(l0 - varY_) > Math.Abs(ly)) {
          lx = l0 - varY_;
          ly = cov_;
        }
        if (lx == 0 && ly == 0) {
          lx = 1;
        }
        llen = Math.Sqrt((double)lx * (double)lx + (double)ly * (double)ly);
        lx /= llen;
        ly /= llen;

        double l1x = 0.0;
        double l1y = 0.0;
        llen = 1;
        l1x = cov_;
        l1y = l1 - varX_;
        if (Math.Abs(l1 - varY_) > Math.Abs(l1y)) {
          l1x = l1 - varY_;
          l1y = cov_;
        }
        if (l1x == 0 && l1y == 0) {
          l1y = 1;
        }
        llen = Math.Sqrt((double)l1x * (double)l1x + (double)l1y * (double)l1y);
        l1x /= llen;
        l1y /= llen;

        int lineCount = 256;
        float aa = (float)Math.Sqrt(chi_square);
        PointF last = test;
        // Semi-axes are sqrt(chi_square * eigenvalue) along the eigenvectors; i running up to
        // lineCount closes the outline.
        for (int i = 0; i <= lineCount; i++) {
          float theta = (float)(2 * i * Math.PI / (float)lineCount);
          PointF current = test;
          current.X = (float)(test.X + aa * Math.Sqrt(l0) * Math.Sin((double)theta) * lx + aa * Math.Sqrt(l1) * Math.Cos((double)theta) * l1x);
          current.Y = (float)(test.Y + aa * Math.Sqrt(l0) * Math.Sin((double)theta) * ly + aa * Math.Sqrt(l1) * Math.Cos((double)theta) * l1y);
          overlay.DrawLine(Pens.IndianRed, last.X, last.Y, current.X, current.Y);
          last = current;
        }
      }
    }

    private void trackBar1_Scroll(object sender, EventArgs e) {
      // Maps the trackbar onto 0..5.99: with Maximum 10000 and Minimum 0, value 5000 gives 2.995.
      chi_square = (float)trackBar1.Value / (float)(trackBar1.Maximum - trackBar1.Minimum) * 5.99;
      Invalidate();
    }
  }
}
