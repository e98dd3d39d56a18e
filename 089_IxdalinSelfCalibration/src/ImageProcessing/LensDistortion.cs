/*
 * Applies a radial polynomial distortion to 24- or 32-bit frames and writes a 24-bit result. Each
 * source pixel is mapped forward through TransformPixel into the destination; destination pixels
 * that no source pixel reached are then filled with the mean colour of mapped neighbours, using a
 * lookup of which source pixel landed where. UpdateParameters derives the scale correction
 * invscale_ from the centre, coefficients and auto-scale mode; every parameter setter calls it,
 * and ProcessPixels calls it again once the frame size is known. PostProcessOverlay adds an
 * optional tint and the bounds of the unscaled frame.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.ImageProcessing {

  internal class LensDistortion : PixelPreparedFrameProcessor {

    override internal string Name { get { return "Barrel Lens Correction"; } }

    #region private Parameters ...........................
    /// <summary>
    /// A point at squared radius r2 from the centre is scaled by 1 + k1*r2 + k2*r2*r2.
    /// </summary>
    private double k1_, k2_;
    /// <summary>
    /// Centre in normalised coordinates, where x runs from -1 to 1 and y from -ratio_ to ratio_.
    /// </summary>
    private double cx_, cy_;
    /// <summary>
    /// Frame size in pixels from the last processed source image; 0 until the first frame.
    /// </summary>
    private double nx_, ny_;
    /// <summary>
    /// Height over width, so normalised y uses the same unit as x.
    /// </summary>
    private double ratio_;
    private AutoScaleMode fit_ = AutoScaleMode.None;         // auto zoom of the destination image
    private bool interpolate_ = true;
    private bool transformPixels_ = true;
    /// <summary>
    /// Factor applied after the polynomial so that the reference point chosen by the auto-scale
    /// mode keeps its radius; 1 with auto scaling off.
    /// </summary>
    private double invscale_ = 1;
    private bool showNormalScaleBounds_ = false;
    private bool grayScale_;
    private SolidBrush overlayBrush_;
    #endregion ............................................

    #region public interface .............................

    internal LensDistortion() {
    }

    internal int DarkOverlay {
      get { return overlayBrush_ == null ? 0 : (int)overlayBrush_.Color.A; }
      // Alpha 0 removes the tint; any other value tints with silver at that alpha.
      set { overlayBrush_ = value == 0 ? null : new SolidBrush(Color.FromArgb(value, Color.Silver)); }
    }

    internal bool OutputGrayScale { get { return grayScale_; } set { grayScale_ = value; } }

    new public bool ShowScaleBounds { 
      get { return showNormalScaleBounds_; }
      set { showNormalScaleBounds_ = value; }
    }

    public double K1 { get { return k1_; } set { k1_ = value; UpdateParameters(); } }

    public double K2 { get { return k2_; } set { k2_ = value; UpdateParameters(); } }

    public double CenterX { get { return cx_; } set { cx_ = value; UpdateParameters(); } }

    public double CenterY { get { return cy_; } set { cy_ = value; UpdateParameters(); } }

    internal double Width { get { return nx_; } }

    internal double Height { get { return ny_; } }

    /// <summary>
    /// Reset here because UpdateParameters changes nothing until a frame size is known.
    /// </summary>
    public AutoScaleMode AutoScaleType { get { return fit_; } set { fit_ = value; if (fit_ == AutoScaleMode.None) { invscale_ = 1; } UpdateParameters(); } }

    public double InvScale { get { return invscale_; } }

    public bool Interpolate { get { return interpolate_; } set { interpolate_ = value; } }

    public bool TransformPixels { get { return transformPixels_; } set { transformPixels_ = value; } }

    internal override PixelFormat GetDstPixelFormat() {
      return PixelFormat.Format24bppRgb;
    }

    unsafe internal override void ProcessPixels(byte* src, BitmapData srcImage, ref byte* dst, BitmapData dstImage, Graphics overlay) {
      int srcStride = srcImage.Stride;
      int dstStride = dstImage.Stride;
      // The source may have 3 or 4 bytes per pixel, but the destination is always addressed with
      // 3, matching GetDstPixelFormat.
      int bytesPerPixel = Image.GetPixelFormatSize(srcImage.PixelFormat) / 8;
      if (bytesPerPixel != 3 && bytesPerPixel != 4) {                     //  only implemented for 24 and 32 bit images
        throw new System.BadImageFormatException();
      }

      nx_ = srcImage.Width;
      ny_ = srcImage.Height;
      UpdateParameters();

      int W = (int)nx_;
      int H = (int)ny_;

      int xt, yt;
      double xtd, ytd;
      int scale;
      int iP, iP2;
      // Holds, per destination pixel, the source byte offset plus one; 0 marks a destination pixel
      // no source pixel reached.
      int[] help = null;

      if (interpolate_) {
        help = new int[(int)(nx_ * ny_)];
      }

      for (int i = 0; i < W; i++) {
        for (int j = 0; j < ny_; j++) {
          iP = i * bytesPerPixel + srcStride * j;
          if (transformPixels_) {
            TransformPixel(i, j, out xtd, out ytd);
            // Truncating after the +0.5 added in TransformPixel rounds to the nearest pixel;
            // targets outside the frame are dropped.
            xt = (int)xtd;
            yt = (int)ytd;
            if (xt >= 0 && xt < nx_ && yt >= 0 && yt < ny_) {
              iP2 = xt * 3 + dstStride * yt;
              if (!grayScale_) {
                dst[iP2 + 0] = src[iP + 0];
                dst[iP2 + 1] = src[iP + 1];
                dst[iP2 + 2] = src[iP + 2];
              }
              else {
                byte b = (byte)(0.3f * src[iP + 0] + 0.59f * src[iP + 1] + 0.11f * src[iP + 2]);
                dst[iP2 + 0] = b;
                dst[iP2 + 1] = b;
                dst[iP2 + 2] = b;
              }
              if (interpolate_) {
                // A later source pixel landing on the same destination overwrites both the colour
                // and this entry.
                help[xt + W * yt] = iP + 1;
              }
            }
          }
          else {
            // Without transformation pixels are copied one to one, dropping any fourth byte.
            iP2 = i * 3 + dstStride * j;
            dst[iP2 + 0] = src[iP + 0];
            dst[iP2 + 1] = src[iP + 1];
            dst[iP2 + 2] = src[iP + 2];
            continue;
          }
        }
      }

      int sum, w, sum2, sum3;
      // Each unmapped destination pixel takes the integer mean per channel over its mapped
      // neighbours among the eight, read from the source; with none it becomes white. E.g.
      // first-channel values 10, 20 and 40 give 70 / 3 = 23.
      if (interpolate_ && transformPixels_) {
        sum = sum2 = sum3 = w = 0;
        for (int i = 0; i < W; i++) {
          for (int j = 0; j < H; j++) {
            iP = i + W * j;
            if (help[iP] == 0) {
              sum = sum2 = sum3 = w = 0;
              for (int dx = -1; dx <= 1; dx++) {
                for (int dy = -1; dy <= 1; dy++) {
                  if (dx != 0 || dy != 0) {
                    xt = i + dx;
                    yt = j + dy;
                    iP = xt + W * yt;
                    if (xt >= 0 && xt < nx_ && yt >= 0 && yt < ny_) {
                      scale = help[iP];
                      if (scale != 0) {
                        // scale is the source offset plus one, so scale - 1, scale and scale + 1
                        // are that pixel's three channel bytes.
                        sum += src[scale - 1];
                        sum2 += src[scale];
                        sum3 += src[scale + 1];
                        w++;
                      }
                    }
                  }
                }
              }
              iP = i * 3 + dstStride * j;
              if (w > 0) {
                if (!grayScale_) {
                  dst[iP + 0] = (byte)(sum / w);
                  dst[iP + 1] = (byte)(sum2 / w);
                  dst[iP + 2] = (byte)(sum3 / w);
                }
                else {
                  byte b = (byte)(0.3f * (sum / w) + 0.59f * (sum2 / w) + 0.11f * (sum3 / w));
                  dst[iP + 0] = b;
                  dst[iP + 1] = b;
                  dst[iP + 2] = b;
                }
              }
              else {
                dst[iP + 0] = 255;
                dst[iP + 1] = 255;
                dst[iP + 2] = 255;
              }
            }
          }
        }
      }

      if (FullOverlay) {
        DrawDstImageToOverlay();
      }

      if (!transformPixels_) {
        DiscardDstImage();
      }
    }

    internal override void PostProcessOverlay(Graphics overlay) {
      base.PostProcessOverlay(overlay);
      if (!grayScale_ && overlayBrush_ != null) {
        overlay.FillRectangle(overlayBrush_, 0f, 0f, (float)nx_, (float)ny_);
      }
      // Frame scaled by invscale_, centred, then pushed by the centre offset: a 640-wide frame
      // with invscale_ 0.8 gives wh 512 and xh 64, and cx 0.5 moves xh to 96.
      if (fit_ != AutoScaleMode.None && showNormalScaleBounds_) {
        Pen p = (Pen)Pens.LightGray.Clone();
        p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
        float wh = (float)(nx_ * invscale_);
        float hh = (float)(ny_ * invscale_);
        float xh = ((float)nx_ - wh) * 0.5f;
        float yh = ((float)ny_ - hh) * 0.5f;
        xh *= (float)(1 + cx_);
        yh *= (float)(1 + cy_);
        overlay.DrawRectangle(p, xh, yh, wh, hh);
      }
    }

    /// <summary>
    /// Sets all four values with one UpdateParameters call instead of one per property setter.
    /// </summary>
    internal void SetParameter(double x, double y, double k1, double k2) {
      cx_ = x;
      cy_ = y;
      k1_ = k1;
      k2_ = k2;
      UpdateParameters();
    }
    #endregion ............................................

    #region private methods ...............................

    /// <summary>
    /// Returns false and leaves invscale_ unchanged while the frame size is unknown. r2Max is the
    /// squared distance from the centre to a reference point, and invscale_ makes the polynomial's
    /// scale exactly 1 there.
    /// </summary>
    private bool UpdateParameters() {
      if (ny_ > 0 && nx_ > 0) {
        double r2Max = 0;
        ratio_ = ny_ / nx_;
        // Optimal: the reference is the nearer of the edge y = ±ratio_ and the edge x = ±1 on the
        // side the centre is shifted toward, measured along that axis only.
        if (fit_ == AutoScaleMode.Optimal) {
          double x = cx_;
          double y = cy_ > 0 ? ratio_ : -ratio_;
          double d = (x - cx_) * (x - cx_) + (y - cy_) * (y - cy_);

          x = cx_ > 0 ? 1 : -1;
          y = cy_;
          double d1 = (x - cx_) * (x - cx_) + (y - cy_) * (y - cy_);
          if (d < d1) {
            x = cx_;
            y = cy_ > 0 ? ratio_ : -ratio_;
            r2Max = d;
          }
          else {
            r2Max = d1;
          }
        }
        else if (fit_ == AutoScaleMode.Full) {
          // Full: the corner diagonally opposite the centre's shift. Centre (0, 0) with ratio_
          // 0.75 uses (1, 0.75), r2Max 1.5625; with k1 0.1 and k2 0, invscale_ = 1 / 1.15625,
          // about 0.865.
          double x = cx_ > 0 ? -1 : 1;
          double y = cy_ > 0 ? -ratio_ : ratio_;
          r2Max = (x - cx_) * (x - cx_) + (y - cy_) * (y - cy_);
        }
        if (fit_ == AutoScaleMode.None) {
          invscale_ = 1d;
        }
        else {
          double dr = 1 + (k1_ * r2Max + k2_ * r2Max * r2Max);
          invscale_ = 1.0 / dr;
        }
        return true;
      }
      return false;
    }

    internal void TransformPoint(double nx, double ny, out double x2, out double y2) {
      double r2 = (nx - cx_) * (nx - cx_) + (ny - cy_) * (ny - cy_);
      double scale = (1 + (k1_ * r2 + k2_ * r2 * r2)) * invscale_;
      x2 = (nx - cx_) * scale + (cx_);
      y2 = (ny - cy_) * scale + (cy_);
    }

    /// <summary>
    /// Maps pixel coordinates to normalised ones, transforms them and maps back, adding 0.5 so
    /// later truncation rounds. For a 640 x 480 frame with zero coefficients, x = 0 becomes -1 and
    /// returns as 0.5. Until ratio_ is known it returns false with -1 results.
    /// </summary>
    internal bool TransformPixel(double x, double y, out double xt, out double yt) {
      xt = yt = -1;
      if (ratio_ != 0) {
        double i = (2 * x - nx_) / nx_;
        double j = (2 * y - ny_) / ny_ * ratio_;
        double xx, yy;
        TransformPoint(i, j, out xx, out yy);
        xt = (xx + 1.0) * (nx_ / 2) + 0.5;
        yt = (yy * (1.0 / ratio_) + 1.0) * (ny_ / 2) + 0.5;
        return true;
      }
      return false;
    }

    protected override Control CreateControl() {
      return CreatePropertyGrid(this, 230);
    }
    #endregion ............................................
  }
}
