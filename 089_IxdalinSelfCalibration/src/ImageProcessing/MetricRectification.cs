/*
 * Draws an inset over the base visualizer's overlay: a square region of the frame is warped into a
 * rectangle in the top-left corner, with a scale bar along its bottom. ProcessFrame builds a
 * projection from K_ and R_, chains T_ and an optional rotation by angle_, projects four square
 * corners to pixels, and feeds them to AForge's quadrilateral transformation. Both flags start
 * false, so nothing extra is drawn until ShowRectifiedImage is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;

using DotNetMatrix;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    class MetricRectification : CalibrationVisualizer
    {
        private bool showRectification_ = false;
        public bool ShowRectifiedImage {
            get { return showRectification_; }
            set { showRectification_ = value; }
        }

        private bool correctAspectRatio_ = false;
        public bool CorrectRectifiedAspectRatio {
            get { return correctAspectRatio_; }
            set { correctAspectRatio_ = value; }
        }

        internal override string Name
        {
            get { return "Visualizer + Image Rectifier"; }
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            base.ProcessFrame(ref image, overlay);

            // A nonzero K_[0][0] is required because it is also the numerator of the aspect ratio
            // below, and a zero there would make the inset zero wide.
            if (showRectification_ && K_ != null && K_.Array[0][0] != 0 && R_ != null)
            {
                PointF imageCenter = new PointF(image.Width / 2, image.Height / 2);
                GeneralMatrix P = CalibrationUtil.GetTransformationMatrix(K_, R_);

                // apply translation to make possible to see the box in the rectified image 
                P = P * T_;

                // apply offset rotation, to adjust eventual errors on the automatic calibration
                if (angle_ != 0f)
                    P = P * Util.EulerToMatrix(angle_, 0, 0);

                // find homogeneous image coordinates of the four corners of the box
                List<double[]> boxCorners = new List<double[]>();
                double y0 = 0;
                // Both half-extents are BoxSize/2 and xOffset is zero. With BoxSize 10 the corners
                // are (5,0,-5), (5,0,5), (-5,0,5), (-5,0,-5) with w=1, a square in the y=0 plane
                // listed in order around its edge.
                double xMin = BoxSize / 2;
                double xMax = xMin;
                double xOffset = 0;
                boxCorners.Add(new double[] { xMax + xOffset, y0, -xMin, 1.0 });
                boxCorners.Add(new double[] { xMax + xOffset, y0, xMin, 1.0 });
                boxCorners.Add(new double[] { -xMax + xOffset, y0, xMin, 1.0 });
                boxCorners.Add(new double[] { -xMax + xOffset, y0, -xMin, 1.0 });

                PointF[] projBoxCorners = new PointF[boxCorners.Count];
                for (int i = 0; i < boxCorners.Count; i++)
                {
                    // The corner is projected as a 4x1 column, and the first two rows are divided
                    // by the third to get pixel offsets from the image center.
                    GeneralMatrix Pcat = P * new GeneralMatrix(boxCorners[i], 4);
                    projBoxCorners[i] = new PointF(imageCenter.X + (float)(Pcat.Array[0][0] / Pcat.Array[2][0]),
                                                   imageCenter.Y + (float)(Pcat.Array[1][0] / Pcat.Array[2][0]));
                }

                // The inset size follows the frame height, so a 480-pixel frame gives 192x192.
                int rectWidth = (int)(image.Height / 2.5);
                int rectHeight = rectWidth;
                if (correctAspectRatio_) {
                    // The width is scaled by K_[0][0]/K_[1][1] and the height is divided back by
                    // the same ratio. With a ratio of 1.2 and a size of 192, the width becomes 230
                    // and the height 191.
                    double sizeRatio = K_.Array[0][0] / K_.Array[1][1];
                    rectWidth = (int)(rectWidth * sizeRatio);
                    rectHeight = (int)(rectWidth / sizeRatio);
                }

                Rectangle rectRect = new Rectangle(10, 10, rectWidth, rectHeight);

                y0 = -1;
                List<IntPoint> boxQuad = new List<IntPoint>();
                for (int i = 0; i < 4; i++) {
                    PointF pt = projBoxCorners[i];
                    boxQuad.Add(new IntPoint((int)pt.X, (int)pt.Y));
                }
                // The four points are mapped to the destination corners in list order, so
                // reordering them mirrors or rotates the inset.
                AForge.Imaging.Filters.QuadrilateralTransformation qt = new AForge.Imaging.Filters.QuadrilateralTransformation(boxQuad, rectWidth, rectHeight);
                
                // If the transform or any drawing throws, the rest of the inset is skipped for
                // this frame.
                try
                {
                    Bitmap retBmp = qt.Apply(image);

                    int borderWidth = 2;
                    overlay.FillRectangle(Brushes.White, rectRect.Left - borderWidth, rectRect.Top - borderWidth,
                        rectRect.Width + 2 * borderWidth, rectRect.Height + 2 * borderWidth);
                    overlay.DrawImage(retBmp, rectRect);

                    retBmp.Dispose();

                    // text showing metric scale in metric rectification
                    float inv_overlay_scalex = 1f / overlay.Transform.Elements[0];
                    // Dividing by the overlay's horizontal scale keeps the text about 14 pixels on
                    // screen, so with a scale of 2 the font is set to 7 units.
                    Font scaleFactorFont = new Font(FontFamily.GenericSansSerif, inv_overlay_scalex * 14, GraphicsUnit.Pixel);
                    string scaleFactorText = (MeasureScaleFactor * BoxSize).ToString("0.00") + unit_;
                    SizeF scaleFactorTextSize = overlay.MeasureString(scaleFactorText, scaleFactorFont);
                    // The label and bar are drawn only when the text fits inside the inset width.
                    if (scaleFactorTextSize.Width < rectRect.Width)
                    {
                        float x0 = rectRect.Left + (rectRect.Width - scaleFactorTextSize.Width) * 0.5f;
                        float x1 = x0 + scaleFactorTextSize.Width;
                        float y0_ = rectRect.Bottom - scaleFactorTextSize.Height - borderWidth;
                        float yl_ = rectRect.Bottom - scaleFactorTextSize.Height / 2 - borderWidth;
                        overlay.DrawString(scaleFactorText, scaleFactorFont, Brushes.Khaki, x0, y0_);
                        float lh0 = rectRect.Left + 2 * borderWidth;
                        float lh1 = rectRect.Right - 2 * borderWidth;
                        float lv0 = yl_ + borderWidth;
                        float lv1 = yl_ - borderWidth;
                        // Two horizontal segments run from the inner edges toward the centered
                        // text, leaving a borderWidth gap on each side. The next two lines add end
                        // ticks reaching borderWidth above and below the bar.
                        overlay.DrawLine(Pens.Khaki, lh0, yl_, x0 - borderWidth, yl_);
                        overlay.DrawLine(Pens.Khaki, x1 + borderWidth, yl_, lh1, yl_);
                        overlay.DrawLine(Pens.Khaki, lh0, lv1, lh0, lv0);
                        overlay.DrawLine(Pens.Khaki, lh1, lv1, lh1, lv0);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
