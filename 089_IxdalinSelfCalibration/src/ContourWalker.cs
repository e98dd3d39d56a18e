/*
 * Groups the pixels of an unmanaged 8-bit image into 8-connected regions whose values lie in a
 * tolerance band, limited to a rectangular window. SetImage must be called first: it binds the
 * pixel pointer, sizes the two per-pixel work arrays and resets the window. LabelConnectedPixels
 * scans the window, seeds a region at each nonzero pixel no walk has claimed yet, derives the band
 * from that seed and lets Trace flood it; TraceConnectedPixels floods one region into a
 * window-sized mask. Trace walks iteratively, keeping its path in predecessor_ and its per-pixel
 * progress in nextNeighbor_, so region size is not bounded by recursion depth.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Ixdalin.SelfCalibration {
  internal class ContourWalker {
    private int height_ = 30;
    private int stride_ = 30;
    private int width_ = 30;
    /// <summary>
    /// -1 marks that no image has been set yet; afterwards it holds stride_ * height_, the length
    /// of both work arrays.
    /// </summary>
    private int dimension_ = -1;
    /// <summary>
    /// Per-pixel cursor over the neighbour directions 1..8; 9 means every direction has been tried
    /// and the pixel can be closed.
    /// </summary>
    private int[] nextNeighbor_ = new int[0];
    /// <summary>
    /// Per-pixel back link to the pixel the walk came from; -1 means not on any walk, so it also
    /// serves as the visited flag.
    /// </summary>
    private int[] predecessor_ = new int[0];
    private const double PI_2 = 1.57079632679489662;

    #region " winapi "
    [DllImport("ntdll.dll", SetLastError = false, EntryPoint = "memset")]
    private unsafe static extern void* memset(void* dst, Int32 filler, Int32 count);
    #endregion

      unsafe private byte* pixels_;
      private Rectangle window_;
    private int windowStart_;
    private int windowEnd_;
    private bool wrapValue_ = false;
    private byte minTraceColor_;
    private byte maxTraceColor_;

    #region " Helper functions "

    /// <summary>
    /// The linear range only bounds the rows; the column (index modulo stride_) is checked
    /// separately because a row's tail and the next row's head lie between the two indices.
    /// </summary>
    private bool IsInsideWindow(int index) {
      if (index < 0 || index > dimension_) return false;
      if (index < windowStart_ || index > windowEnd_) return false;
      int py = index % stride_;
      if (py < window_.X || py >= window_.X + window_.Width) return false;
      return true;
    }

    /// <summary>
    /// Directions 1-3 are the row above (left, centre, right), 4 and 5 left and right, 6-8 the row
    /// below; e.g. with stride_ 12, direction 3 from index 30 gives 30 - 12 + 1 = 19.
    /// </summary>
    private int GetNextPixel(int current, int neighbour) {
      int next = -1;
      if (neighbour < 4) next = current - stride_ - (2 - neighbour);
      else
        if (neighbour == 4) next = current - 1;
        else
          if (neighbour == 5) next = current + 1;
          else
            if (neighbour < 9) next = current + stride_ - (7 - neighbour);
            else return -1;

      if (next < 0 || !IsInsideWindow(next)) return -1;

      // With a full-width window the column check cannot catch a step off one row end onto the
      // next row, so a column jump larger than one is refused.
      if (window_.Width == width_) {
        int dx = next % stride_ - current % stride_;
        if (dx > 1 || dx < -1) return -1;
      }

      return next;
    }
    #endregion

    #region " Public Properties "
    internal Rectangle Window {
      get { return window_; }
      set {
        window_ = value;
        windowStart_ = ToIndex(window_.X, window_.Y);
        windowEnd_ = ToIndex(window_.X + window_.Width - 1, window_.Y + window_.Height - 1);
      }
    }
    internal bool WrapValue { get { return wrapValue_; } set { wrapValue_ = value; } }
    #endregion

    unsafe internal void SetImage(byte* data, int width, int stride, int height) {
      bool sizeChanged = dimension_ != -1 && (width != width_ || height != height_);
      pixels_ = data;
      stride_ = stride;
      height_ = height;
      width_ = width;
      // An empty window or a changed image size resets the window to the whole image; otherwise
      // the same rectangle is reassigned only to recompute its cached indices for the new stride.
      if (window_.Width == 0 || window_.Height == 0 || sizeChanged) {
        Window = new Rectangle(0, 0, width, height_);
      }
      else {
        Window = window_;
      }

      int newDim = stride_ * height_;
      // Arrays are only reallocated, not cleared, here; each trace clears them itself.
      if (dimension_ != newDim) {
        dimension_ = newDim;
        nextNeighbor_ = new int[newDim];
        predecessor_ = new int[newDim];
      }
    }

    #region " conversion methods "
    internal int ToIndex(int x, int y) {
      return y * stride_ + x;
    }

    internal int ToWindowX(int index) {
      return (index % stride_) - window_.X;
    }

    internal int ToWindowY(int index) {
      return index / stride_ - window_.Y;
    }
    #endregion

    #region " Tracing "

    /// <summary>
    /// The band is fixed at 255..255, so only pixels of value 255 are followed and a start pixel of
    /// any other value yields an all-zero mask. The mask is indexed [x, y] relative to the window.
    /// </summary>
    unsafe internal uint[,] TraceConnectedPixels(int start) {
      uint[,] output = new uint[window_.Width, window_.Height];
      int[] idxBuf = null;

      ClearBuffers(false);
      maxTraceColor_ = minTraceColor_ = 255;
      Trace(start, pixels_[start], ref output, 0, ref idxBuf);

      return output;
    }

    /// <summary>
    /// Returns one flat buffer holding, per region, minus its label, its pixel count, then that
    /// many pixel indices plus one. A region needs at least three slots, hence 3 * dimension_ for
    /// the worst case of one pixel per region.
    /// </summary>
    unsafe internal int[] LabelConnectedPixels(byte threshold, out uint numObj) {
      uint graylevel = 1;
      uint[,] mask = null;
      int[] idxBuf = new int[3 * dimension_];
      int writePos = 0;
      ClearBuffers(true);
      for (int i = 0; i < dimension_; i++) {
        byte curPixel = pixels_[i];
        // Pixels a walk rejected were reset to -1, so they can still seed a region of their own.
        if (curPixel != 0 && predecessor_[i] == -1 && IsInsideWindow(i)) {
          // With wrapping the band runs round the byte range: seed 250 with threshold 10 gives min
          // 240 and max 5, which PixelEquals reads as value >= 240 or <= 5.
          if (wrapValue_) {
            int min, max;
            min = curPixel - threshold;
            if (min < 1) min += 255;
            max = curPixel + threshold;
            if (max > 255) max -= 255;
            minTraceColor_ = (byte)min;
            maxTraceColor_ = (byte)max;

          }
          else {
            // Without wrapping the band is clamped: seed 5 with threshold 10 gives 0..15.
            minTraceColor_ = (byte)(curPixel > threshold ? curPixel - threshold : 0);
            maxTraceColor_ = (byte)(curPixel < 255 - threshold ? curPixel + threshold : 255);
          }
          idxBuf[writePos++] = -(int)graylevel;
          int numPixels = Trace(i, graylevel, ref mask, writePos + 1, ref idxBuf);
          idxBuf[writePos] = numPixels;
          writePos += numPixels + 1;
          graylevel++;
        }
      }

      numObj = graylevel - 1;
      return idxBuf;
    }

    unsafe private void ClearBuffers(bool full) {
      int pixel = 0;
      if (full) {
        // Managed fills instead of ntdll's memset, which exists on Windows only.
        Array.Clear(nextNeighbor_, 0, dimension_);
        for (int i = 0; i < dimension_; i++) predecessor_[i] = -1;
      }
      else {
        int r = window_.Bottom;
        int rr = window_.Right;
        for (int y = window_.Top; y < r; y++) {
          for (int x = window_.Left; x < rr; x++) {
            pixel = x + y * stride_;
            if (pixel >= 0 && pixel < dimension_) {
              nextNeighbor_[pixel] = 0;
              predecessor_[pixel] = -1;
            }
          }
        }
      }
    }

    unsafe private bool PixelEquals(int idx) {
      byte pixel = pixels_[idx];
      if (pixel != 0)
        if (wrapValue_ && minTraceColor_ > maxTraceColor_)
          return (pixel >= minTraceColor_ || pixel <= maxTraceColor_);
        else
          return (pixel >= minTraceColor_ && pixel <= maxTraceColor_);

      return false;
    }

    /// <summary>
    /// A pixel is closed when its cursor reaches 9 or its value is outside the band: the mask gets
    /// label or 0, a matching pixel is counted and stored at idxOffset + count, a non-matching one
    /// is released, and the walk steps back along predecessor_. It stops at a pixel with no
    /// predecessor or on returning to the start with all directions tried.
    /// </summary>
    private int Trace(int start, uint label, ref uint[,] mask, int idxOffset, ref int[] idxBuf) {
      int nextInline;
      int next, neighbor;
      int numPixels = 0;
      bool pxlEqual = false;

      if (!PixelEquals(start) || !IsInsideWindow(start)) return 0;

      nextInline = start;


      while (true) {
        pxlEqual = PixelEquals(nextInline);

        if (nextNeighbor_[nextInline] == 9 || !pxlEqual) {
          if (mask != null) mask[ToWindowX(nextInline), ToWindowY(nextInline)] = pxlEqual ? label : 0;

          neighbor = predecessor_[nextInline];

          if (!pxlEqual) predecessor_[nextInline] = -1;
          else {
            if (idxBuf != null) idxBuf[idxOffset + numPixels] = nextInline + 1;
            numPixels++;
          }

          nextInline = neighbor;
          if ((nextInline == start && nextNeighbor_[nextInline] == 9) || nextInline == -1) break;
        }
        // Advance the cursor until an unclaimed neighbour inside the window turns up or the
        // directions run out; neighbor = 1 only lets the loop start.
        next = -1;
        neighbor = 1;
        while ((next < 0 || predecessor_[next] != -1) && neighbor < 9) {
          neighbor = ++nextNeighbor_[nextInline];
          next = GetNextPixel(nextInline, neighbor);
        }
        // Claim the neighbour by linking it back, then step onto it; a non-matching neighbour is
        // closed and released on the next pass.
        if (next > -1 && (neighbor < 9)) {
          if (predecessor_[next] == -1)
            predecessor_[next] = nextInline;
          nextInline = next;
        }
      }

      return numPixels;
    }
    #endregion
  }
}
