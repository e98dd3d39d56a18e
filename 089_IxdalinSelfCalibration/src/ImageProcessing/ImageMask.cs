using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using static Ixdalin.Controls.Canvas;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// Clears the pixels of the binary edge image that lie in the user's mask, so no line is found
    /// there. With the EditImageMask tool the left mouse button paints mask squares and the right
    /// button removes the squares under the cursor.
    /// </summary>
    internal class ImageMask : FrameProcessor
    {
        internal delegate void MaskChangedHandler();
        internal event MaskChangedHandler MaskChanged;

        private Mask mask_ = new Mask();
        private readonly object lock_ = new object();
        private bool locked_ = false;
        private bool showMask_ = false;
        private int brushSize_ = 20;
        private SolidBrush brush_ = new SolidBrush(Color.FromArgb(110, Color.Red));

        internal override string Name
        {
            get { return "Image Mask"; }
        }

        /// <summary>Side of a painted mask square, in image pixels.</summary>
        public int BrushSize
        {
            get { return brushSize_; }
            set { brushSize_ = Math.Max(1, value); }
        }

        internal bool ShowMask
        {
            get { return showMask_; }
            set { showMask_ = value; }
        }

        /// <summary>
        /// While locked, Reset keeps the mask.
        /// </summary>
        internal void LockMask(bool locked)
        {
            locked_ = locked;
        }

        internal Mask GetMask()
        {
            lock (lock_)
            {
                return mask_.Clone();
            }
        }

        /// <summary>
        /// A null mask clears the current one.
        /// </summary>
        internal void SetMask(Mask mask)
        {
            lock (lock_)
            {
                mask_ = mask == null ? new Mask() : mask.Clone();
            }
            OnMaskChanged();
        }

        internal override void Reset()
        {
            if (!locked_)
            {
                lock (lock_)
                {
                    mask_ = new Mask();
                }
            }
        }

        internal override unsafe void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            lock (lock_)
            {
                if (mask_.IsEmpty)
                {
                    return;
                }
                int bpp = Image.GetPixelFormatSize(image.PixelFormat) / 8;
                BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, image.PixelFormat);
                try
                {
                    byte* scan0 = (byte*)data.Scan0;
                    foreach (Rectangle region in mask_.Regions)
                    {
                        Rectangle r = Rectangle.Intersect(region, new Rectangle(0, 0, image.Width, image.Height));
                        for (int y = r.Top; y < r.Bottom; y++)
                        {
                            byte* row = scan0 + y * data.Stride;
                            for (int x = r.Left * bpp; x < r.Right * bpp; x++)
                            {
                                row[x] = 0;
                            }
                        }
                    }
                }
                finally
                {
                    image.UnlockBits(data);
                }
            }
        }

        internal override void DrawUserInterfaceOverlay(Graphics overlay, ToolStates state)
        {
            if (showMask_ || state == ToolStates.EditImageMask)
            {
                lock (lock_)
                {
                    foreach (Rectangle r in mask_.Regions)
                    {
                        overlay.FillRectangle(brush_, r);
                    }
                }
            }
        }

        internal override bool OnMouseAction(TransformedMouseEventArgs args, ToolStates state)
        {
            if (state != ToolStates.EditImageMask || !args.MouseDown)
            {
                return false;
            }
            int x = (int)args.Position.X, y = (int)args.Position.Y;
            lock (lock_)
            {
                if (args.MouseButton == 0)
                {
                    mask_.Regions.Add(new Rectangle(x - brushSize_ / 2, y - brushSize_ / 2, brushSize_, brushSize_));
                }
                else if (args.MouseButton == 1)
                {
                    mask_.Regions.RemoveAll(r => r.Contains(x, y));
                }
                else
                {
                    return false;
                }
            }
            OnMaskChanged();
            return true;
        }

        protected override Control CreateControl()
        {
            return CreatePropertyGrid(this, 60);
        }

        private void OnMaskChanged()
        {
            if (MaskChanged != null)
            {
                MaskChanged();
            }
        }
    }
}
