using System.Drawing;
using System.Drawing.Imaging;
using System;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// Generic processors that can post process the processed image by helpers
    /// </summary>
    abstract class PixelPreparedFrameProcessor : FrameProcessor
    {
        #region ProcessPixels

            /// <summary>
            /// does the actual processing of pixel elements of the bitmap (indepenedent from the loading)
            /// </summary>
            abstract unsafe internal void ProcessPixels(byte* src, BitmapData srcImage, ref byte* dst, BitmapData dstImage, Graphics overlay);

        #endregion

        #region PrepareNextFrame

            private PixelFormat dstPixelFormat_;

            /// <summary>
            /// This is a virtual call from the constructor: overrides run before the derived
            /// constructor body, and the format stays fixed for the object's lifetime.
            /// </summary>
            internal PixelPreparedFrameProcessor() {
                dstPixelFormat_ = GetDstPixelFormat();
            }

            /// <summary>
            /// May be overloaded to define the destination pixel format
            /// </summary>
            internal virtual PixelFormat GetDstPixelFormat() {
                // Undefined means no destination, so ProcessPixels receives a null dst and a null
                // dstImage.
                return PixelFormat.Undefined;
            }

            /// <summary>
            /// May be overloaded to prepare the next frame for processing by ProcessPixels, and/or PostProcessOverlay
            /// </summary>
            internal virtual void PrepareNextFrame(Bitmap image) { }

        #endregion

        #region ProcessImageByPixels

            /// <summary>
            /// These are per-frame requests from derived classes; processInPlace_ and disposeDst_
            /// are cleared at the end of every ProcessFrame.
            /// </summary>
            private bool drawDstToOverlay_;
            private bool disposeDst_;
            private bool processInPlace_;

            /// <summary>
            /// Draws the destination image on the screen
            /// </summary>
            protected void DrawDstImageToOverlay() {
                this.drawDstToOverlay_ = true;
            }

            /// <summary>
            /// Calls ProcessPixels using the image as both source and destination
            /// </summary>
            protected void ProcessInPlace() {
                // Must be called before the destination is created, e.g. in PrepareNextFrame, to
                // take effect for that frame.
                this.processInPlace_ = true;
            }
            
            /// <summary>
            /// Keeps the caller's bitmap as the frame result; the destination is still drawn if
            /// requested, then disposed. May be called from ProcessPixels.
            /// </summary>
            protected void DiscardDstImage() {
                this.disposeDst_ = true;
            }
            
            /// <summary>
            /// Opens a bitmap in memory and calls ProcessPixels on src and dst [not thread-safe]
            /// </summary>
            internal override unsafe void ProcessFrame(ref Bitmap image, Graphics overlay) {
                // may be overridden
                PrepareNextFrame(image);
                
                // open the images
                BitmapData lockedImage = image.LockBits(
                    new Rectangle(0, 0, image.Width, image.Height),
                    this.processInPlace_ ? ImageLockMode.ReadWrite : ImageLockMode.ReadOnly,
                    image.PixelFormat);
                byte* src = (byte*)(void*)lockedImage.Scan0;

                // open the destination
                byte* dst = null;
                Bitmap dstImage = null;
                BitmapData lockedDstImage = null;
                if (dstPixelFormat_ != PixelFormat.Undefined && !this.processInPlace_) {
                    // try creating it
                    try {
                        dstImage = new Bitmap(image.Width, image.Height, dstPixelFormat_);
                    } catch (Exception) { // not okay, return
                        return;
                    }

                    // lock the destination pixel format
                    lockedDstImage = dstImage.LockBits(
                        new Rectangle(0, 0, image.Width, image.Height),
                        ImageLockMode.ReadWrite,
                        dstPixelFormat_);
                    // dst is passed by ref and may be moved by ProcessPixels; unlocking goes
                    // through lockedDstImage.
                    dst = (byte*)(void*)lockedDstImage.Scan0;
                } else if (this.processInPlace_) {
                    dst = src;
                    lockedDstImage = lockedImage;
                }

                // process the image
                ProcessPixels(src, lockedImage, ref dst, lockedDstImage, overlay);
                image.UnlockBits(lockedImage);
                
                // if necessary set the destination
                if (dstPixelFormat_ != PixelFormat.Undefined && !this.processInPlace_) {
                    dstImage.UnlockBits(lockedDstImage);
                    // Ownership changes here: the caller's bitmap is disposed and the caller
                    // receives dstImage through the ref parameter.
                    if (!this.disposeDst_) {
                        image.Dispose();
                        image = dstImage;
                    }
                    if (this.drawDstToOverlay_) {
                        // Exceptions from drawing or PostProcessOverlay are swallowed; the frame
                        // result is already set.
                        try {
                            overlay.DrawImage(dstImage, Point.Empty);
                            PostProcessOverlay(overlay);
                        } catch (Exception) { }

                        // return for next one
                        this.drawDstToOverlay_ = false;
                    }
                    if (this.disposeDst_) {
                        dstImage.Dispose();
                    }
                }

                // return for next one
                this.disposeDst_ = false;
                this.processInPlace_ = false;
            }

            internal virtual void PostProcessOverlay(Graphics overlay) { }
        #endregion
    }
}
