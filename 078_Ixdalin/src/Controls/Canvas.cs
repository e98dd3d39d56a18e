/*
 * Displays one image at a time inside a scaled, panned view and turns mouse input into image
 * coordinates. A producer either passes a finished image to SetImage, or fills the bitmap from
 * LockImage and publishes it with UnlockImage. Both write into the one of the two frame_ slots
 * that is not shown and then switch currentFrame_, so OnPaint, which reads under the same lock,
 * keeps drawing the old frame meanwhile. scaleFactor_ and videoTrans_ form the one view transform
 * shared by painting, ApplyGraphicsTransform, TransformMouseClick and the wheel zoom;
 * ResetTransformation refits it when the image size or the control size changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using ManagedUtilities.Properties;

namespace Ixdalin.Controls
{
    public class Canvas : UserControl
    {
        #region TransformedMouseEvent
        /// <summary>
        /// Mouse event expressed in image coordinates; OnMouseMove, OnMouseDown, OnMouseUp and
        /// OnMouseWheel fill it and raise TransformedMouseEvent with it.
        /// </summary>
        public class TransformedMouseEventArgs
        {
            /// <summary>
            /// Cursor position in image pixels, as computed by TransformMouseClick.
            /// </summary>
            public PointF Position;
            public bool MouseDown;
            /// <summary>
            /// 0 for the left button, 1 for the right, -1 for any other button or none, and 3 for a
            /// wheel event.
            /// </summary>
            public int MouseButton;
            public Keys Modifier;
            /// <summary>
            /// Zoom step of a wheel event: 0.1 per standard notch, with the sign of the rotation;
            /// zero for every other event.
            /// </summary>
            public float Wheel;
            /// <summary>
            /// A handler sets this during a wheel event to stop the canvas from zooming; the other
            /// mouse events ignore it.
            /// </summary>
            public bool Consumed;
            public TransformedMouseEventArgs(PointF pos)
            {
                Wheel = 0.0f;
                MouseDown = false;
                Position = pos;
                MouseButton = 0;
                Modifier = Keys.None;
                Consumed = false;
            }

        }
        public delegate void TransformedMouseEventHandler(object sender, TransformedMouseEventArgs args);
        public event TransformedMouseEventHandler TransformedMouseEvent;
        #endregion
        /// <summary>
        /// Raised at the end of every paint with the control's size, after the image is drawn, so
        /// handlers draw on top of it.
        /// </summary>
        public delegate void PaintOverlayHandler(Graphics g, int width, int height);
        public event PaintOverlayHandler PaintOverlay;
        /// <summary>
        /// A frame slot: the bitmap, plus the view translation and scale it was made for, which
        /// OnPaint uses to place it.
        /// </summary>
        struct FrameOption
        {
            public Bitmap frame;
            public PointF translation;
            public float scale;
        }
        /// <summary>
        /// Two slots used as front and back buffer; the array itself is the lock object for
        /// switching and drawing them.
        /// </summary>
        FrameOption[] frame_ = new FrameOption[2];
        /// <summary>
        /// Index of the slot being shown, or -1 when there is no image, in which case OnPaint shows
        /// Message instead.
        /// </summary>
        private volatile int currentFrame_ = -1;
        /// <summary>
        /// Logical image size in image pixels; ResetTransformation fits the view to it and OnPaint
        /// draws the border and shadows around it.
        /// </summary>
        private int currentImgWidth_ = 0;
        private int currentImgHeight_ = 0;
        private Image left_shadow_ = Resources.shadow_left;
        private Image right_shadow_ = Resources.shadow_right;
        /// <summary>
        /// Margin, in image pixels, that ResetTransformation leaves around the image on the tighter
        /// side.
        /// </summary>
        private const int border_ = 15;

        /// <summary>
        /// View transform: image point p appears at control pixel p * scaleFactor_ - videoTrans_,
        /// so a negative videoTrans_ moves the image right and down.
        /// </summary>
        private float scaleFactor_ = 1.0f;
        private PointF videoTrans_ = PointF.Empty; //topleft corner
        /// <summary>
        /// Control-pixel position of the previous mouse event during a middle-button pan.
        /// </summary>
        private Point startTrans_ = Point.Empty;
        private bool drag_ = false;
        private string statusMsg_ = "No image loaded.";

        private System.ComponentModel.IContainer components = null;

        public Canvas()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
                    // 
                    // Canvas
                    // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Canvas";
            this.ResumeLayout(false);

        }

        #endregion

        #region public functions

        /// <summary>
        /// Gets the back buffer image from the video, so that the image can be updated. The
        /// picture might be stretched/skewed in the meantime, but after unlocking, 
        /// we do not popup. It takes ownership of the obtained bitmap until it is
        /// unlocked, which might take some time, because we do not create a deep copy of
        /// the image.
        /// </summary>
        public Bitmap LockImage()
        {
            // Picks the slot that is not shown: -1 or 1 gives 0, and 0 gives 1.
            int writeFrame = currentFrame_ + 1;            
            if (writeFrame > 1)
                writeFrame = 0;

            lock (frame_)
            {
                if (frame_[writeFrame].frame != null)
                    frame_[writeFrame].frame.Dispose();
                // The new bitmap covers the whole control in control pixels and replaces the
                // slot's earlier bitmap, which is disposed first.
                frame_[writeFrame].frame = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
                // Records the view the caller draws for, so OnPaint places the bitmap exactly over
                // the control while the view is unchanged, and moves or scales it with later pans
                // and zooms.
                frame_[writeFrame].translation = videoTrans_;
                frame_[writeFrame].scale = scaleFactor_;
            }

            // The caller keeps using the bitmap outside the lock; it is not shown until
            // UnlockImage switches currentFrame_ to this slot.
            return frame_[writeFrame].frame;
        }

        /// <summary>
        /// Currently it just invalidates the video window, forcing a redisplay, but it can also be
        /// used to change the resolution, in case the real image is of different resolution than
        /// the logical resolution in which it is displayed. But then the image has to be scaled,
        /// so that it looks good, which is currently an expensive operation.
        /// </summary>
        public void UnlockImage(Bitmap bitmap, int realWidth, int realHeight)
        {
            // Recomputes the slot the same way LockImage does, so it publishes the bitmap from the
            // last LockImage only if no SetImage or UnlockImage ran in between.
            int writeFrame = currentFrame_ + 1;
            if (writeFrame > 1)
                writeFrame = 0;

            lock (frame_)
            {
                currentFrame_ = writeFrame;
                // The view is refit only when the logical image size changes, so a stream of
                // same-sized frames keeps the user's zoom and pan.
                if (currentImgHeight_ != realHeight || currentImgWidth_ != realWidth)
                {
                    currentImgWidth_ = realWidth;
                    currentImgHeight_ = realHeight;
                    ResetTransformation();
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Sets the image to display and makes a deep copy of it. Only a shallow copy is
        /// created of the image parameter.
        /// </summary>
        public void SetImage(Image image)
        {
            int writeFrame = currentFrame_ + 1;
            if (writeFrame > 1)
                writeFrame = 0;

            lock (frame_)
            {
                if (image != null)
                {
                    if (frame_[writeFrame].frame != null)
                        frame_[writeFrame].frame.Dispose();
                    // Stores a clone, so the slot never shares the caller's object and can dispose
                    // it later.
                    frame_[writeFrame].frame = ImageUtilities.DeepCopy(image as Bitmap);
                    // Zero translation and scale 1 make OnPaint draw the bitmap at the image
                    // origin at its own pixel size, that is, in image coordinates.
                    frame_[writeFrame].translation = PointF.Empty;
                    frame_[writeFrame].scale = 1.0f;

                    currentFrame_ = writeFrame;
                    if (currentImgHeight_ != image.Height || currentImgWidth_ != image.Width)
                    {
                        currentImgWidth_ = image.Width;
                        currentImgHeight_ = image.Height;
                        ResetTransformation();
                    }
                }
                else
                {
                    // A null image clears the canvas: with currentFrame_ at -1, OnPaint shows
                    // Message and ResetTransformation leaves scale 1 and no translation.
                    currentImgWidth_ = 0;
                    currentImgHeight_ = 0;
                    currentFrame_ = -1;
                    ResetTransformation();
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Centers the image so that it can be viewed best.
        /// </summary>
        public void ResetTransformation()
        {
            scaleFactor_ = 1.0f;
            videoTrans_ = Point.Empty;
            if (currentFrame_ >= 0)
            {
                // Fits the image plus border_ on each side to the tighter control dimension and
                // centres it along the other. Example: an 800x600 control with a 640x480 image
                // takes the else branch. There scale = 600 / 510 ≈ 1.176, videoTrans_.Y ≈ -17.6
                // and videoTrans_.X = -(800 - 752.9) / 2 ≈ -23.5, which leaves 15 scaled image
                // pixels above and below and equal margins left and right.
                if ((float)Height / (float)Width > (float)currentImgHeight_ / (float) currentImgWidth_)
                {
                    scaleFactor_ = (float)Width / (float)(currentImgWidth_ + (2 * border_));
                    videoTrans_.X = -scaleFactor_ * border_;
                    videoTrans_.Y = -(float)(Height - ((scaleFactor_ * currentImgHeight_))) * 0.5f;
                }
                else
                {
                    scaleFactor_ = (float)Height / (float)(currentImgHeight_ + (2 * border_));
                    videoTrans_.Y = -scaleFactor_ * border_;
                    videoTrans_.X = -(float)(Width - ((scaleFactor_ * currentImgWidth_))) * 0.5f;
                }
            }
        }
     
        /// <summary>
        /// Uses the current transformation setting (translation/scale) to configure the 
        /// supplied graphics so that it can draw in canvas coordinates. The coordinates are
        /// small integers, since the image is currently small. Should we decide to display
        /// a higher resolution image, then it would be good to transform again to show the
        /// same resolution that the image was taken at.
        /// </summary>
        public void ApplyGraphicsTransform(Graphics g)
        {
            // Starts from identity, so a Graphics that already carries a transform is not
            // transformed twice.
            g.ResetTransform();

            float xOffset = 0;
            float yOffset = 0;
            // With the default prepend order, calling translate before scale means each image
            // point is scaled first and then shifted by -videoTrans_. This is the mapping that
            // TransformMouseClick inverts.
            g.TranslateTransform(xOffset - videoTrans_.X, yOffset - videoTrans_.Y);
            g.ScaleTransform(scaleFactor_, scaleFactor_);
        }

        #endregion
        #region Resize and Paint overriden functions

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Any resize refits the view and discards the user's zoom and pan.
            ResetTransformation();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            System.Drawing.Graphics g = e.Graphics;
            if (currentFrame_ >= 0)
            {
                // The border, shadows and image below are drawn in image coordinates through the
                // view transform.
                ApplyGraphicsTransform(g);

                // first draw shadow at a corner
                float x = 0;
                float y = 0;

                // Half of border_, 7 by integer division, is the width of the light frame drawn
                // around the image.
                int border = border_ / 2;
                g.FillRectangle(Brushes.WhiteSmoke, x - border, y - border,
                (float)(currentImgWidth_ + 2 * border), (float)(currentImgHeight_ + 2 * border));

                int width = left_shadow_.Width;
                int height = left_shadow_.Height;

                // Shadows shrink to at most half the image width with their aspect ratio kept; for
                // example, a 400x20 shadow beside a 640-pixel-wide image becomes 320x16. Both
                // shadows use the left shadow's size.
                if (currentImgWidth_ / 2 < width)
                {
                    float ratio = (float)width / height;
                    width = currentImgWidth_ / 2;
                    height = (int)(width / ratio);
                }
                // The left shadow starts at the frame's left edge just below it; the right one
                // ends at the frame's right edge.
                g.DrawImage(left_shadow_, x - border, y + currentImgHeight_ + border,
                    (float)width, (float)height);
                g.DrawImage(right_shadow_, x + currentImgWidth_ + border - width, y + currentImgHeight_ + border,
                    (float)width, (float)height);

                // Lock current front image so that it can be drawn
                lock (frame_)
                {
                    // Reads the index once inside the lock, so a publish cannot switch slots
                    // between the check and the drawing.
                    int frame = currentFrame_;
                    if (frame >= 0)
                    {
                        // Dividing the stored translation and size by the stored scale turns a
                        // control-pixel bitmap back into image coordinates. For example, scale 2
                        // and translation (40,20) draw it at (20,10) in image space, and with the
                        // same view (20,10) * 2 - (40,20) lands on control pixel (0,0).
                        float scaleReverse = 1.0f / frame_[frame].scale;
                        g.DrawImage(frame_[frame].frame, 
                            frame_[frame].translation.X * scaleReverse, 
                            frame_[frame].translation.Y * scaleReverse,
                            frame_[frame].frame.Width * scaleReverse,
                            frame_[frame].frame.Height * scaleReverse);
                    }
                }
            }
            else
            {
                // With no frame, the Message text is centred in control pixels.
                String txt = this.Message;
                SizeF strSize = g.MeasureString(txt, SystemFonts.DefaultFont);
                g.DrawString(txt, SystemFonts.DefaultFont, Brushes.White,
                    (this.Width - strSize.Width) * 0.5f,
                    (this.Height - strSize.Height) * 0.5f);
            }

            // When a frame is shown, g still holds the view transform, so overlay handlers draw in
            // image coordinates; without a frame, this method sets no transform.
            if (PaintOverlay != null)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                PaintOverlay(g, Width, Height);
            }

        }

        #endregion
        #region Mouse Event handling overrides

        private PointF TransformMouseClick(MouseEventArgs e)
        {
            float xOffset = 0;
            float yOffset = 0;
            // Inverts the view mapping, image = (control + videoTrans_) / scaleFactor_, then adds
            // 1 on both axes, so the image's top-left corner reports (1,1). Example: with scale 2
            // and videoTrans_ (-20,-10), a click at (30,30) gives (5 + 1, 10 + 1) = (6,11).
            PointF pos = new PointF(
            ((float)(e.X + videoTrans_.X + xOffset) / scaleFactor_) + 1.0f, // to correct for rounding errors
            ((float)(e.Y + videoTrans_.Y + yOffset) / scaleFactor_) + 1.0f);

            return pos;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Middle && drag_)
            {
                // Panning: moving the mouse 10 pixels right lowers videoTrans_.X by 10, which
                // shifts the image 10 control pixels right, following the cursor.
                videoTrans_ = new PointF(
                videoTrans_.X + (startTrans_.X - e.Location.X),
                videoTrans_.Y + (startTrans_.Y - e.Location.Y));

                // Each move is measured from the previous event, not from where the drag began.
                startTrans_ = e.Location;

                Invalidate();
            }
            else
            {
                if (TransformedMouseEvent != null)
                {
                    TransformedMouseEventArgs args = new TransformedMouseEventArgs(TransformMouseClick(e));
                    // MouseDown reports whether any button is held during the move.
                    args.MouseDown = (e.Button == MouseButtons.None) ? false : true;
                    args.Modifier = ModifierKeys;
                    if (e.Button == MouseButtons.Left)
                        args.MouseButton = 0;
                    else if (e.Button == MouseButtons.Right)
                        args.MouseButton = 1;
                    else
                        args.MouseButton = -1;
                    TransformedMouseEvent(this, args);
                }
                Invalidate();
            }
            // Taking focus on every move lets the canvas receive keyboard and wheel input while
            // the cursor is over it.
            Focus();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A middle-button release always ends a pan and is never forwarded, even when no pan
            // was running.
            if (e.Button == MouseButtons.Middle)
            {
                drag_ = false;
            }
            else
            {
                if (TransformedMouseEvent != null)
                {
                    TransformedMouseEventArgs args = new TransformedMouseEventArgs(TransformMouseClick(e));
                    args.MouseDown = false;
                    args.Modifier = ModifierKeys;
                    if (e.Button == MouseButtons.Left)
                        args.MouseButton = 0;
                    else if (e.Button == MouseButtons.Right)
                        args.MouseButton = 1;
                    else
                        args.MouseButton = -1;
                    TransformedMouseEvent(this, args);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Panning starts only at a scale other than exactly 1. Otherwise, or when a pan is
            // already running, the middle press is forwarded with MouseButton -1.
            if (e.Button == MouseButtons.Middle && !drag_ && scaleFactor_ != 1.0f)
            {
                drag_ = true;
                startTrans_ = e.Location;
            }
            else
            {
                if (TransformedMouseEvent != null)
                {
                    TransformedMouseEventArgs args = new TransformedMouseEventArgs(TransformMouseClick(e));
                    args.MouseDown = true;
                    args.Modifier = ModifierKeys;
                    if (e.Button == MouseButtons.Left)
                        args.MouseButton = 0;
                    else if (e.Button == MouseButtons.Right)
                        args.MouseButton = 1;
                    else
                        args.MouseButton = -1;
                    TransformedMouseEvent(this, args);
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            bool consumed = false;
            // increment or decrement by adding a percentage
            float sign = (float)e.Delta / (float)SystemInformation.MouseWheelScrollDelta;
            float val = 0.1f * sign;

            if (TransformedMouseEvent != null)
            {
                TransformedMouseEventArgs args = new TransformedMouseEventArgs(TransformMouseClick(e));
                args.MouseDown = false;
                args.Modifier = ModifierKeys;
                args.MouseButton = 3;
                args.Wheel = val;
                TransformedMouseEvent(this, args);
                // A handler that sets Consumed takes over the wheel, and the canvas then only
                // repaints.
                if (args.Consumed)
                {
                    consumed = true;
                }
            }

            if (!consumed)
            {
                // Zoom is anchored at the cursor: the cursor's control pixel plus videoTrans_ is
                // the scaled image position under it, and dividing by the scale gives the image
                // point there.
                float preScaleXCanvasCoord = videoTrans_.X + e.X;
                float preScaleYCanvasCoord = videoTrans_.Y + e.Y;

                float preScaleXWorldCoord = preScaleXCanvasCoord / scaleFactor_;
                float preScaleYWorldCoord = preScaleYCanvasCoord / scaleFactor_;

                // pad it, or pull it out
                if (ModifierKeys == Keys.Control)
                    val *= 10.0f;

                // Holding exactly Control, with no other modifier, makes each notch change the
                // scale by 1 instead of 0.1; handlers saw the unmultiplied value.
                scaleFactor_ += val;
                // The floor of 0.1 keeps the scale positive however far the wheel turns.
                if (scaleFactor_ < 0.1f)
                    scaleFactor_ = 0.1f;

                float postScaleXWorldCoord = preScaleXCanvasCoord / scaleFactor_;
                float postScaleYWorldCoord = preScaleYCanvasCoord / scaleFactor_;


                // Shifting videoTrans_ by the change in image position times the new scale keeps
                // the image point under the cursor in place. Example: scale goes from 1 to 1.1
                // with videoTrans_.X 0 and cursor x 100. The point under the cursor was image x
                // 100 and would become 90.9, so videoTrans_.X grows by 9.09 * 1.1 = 10, and (10 +
                // 100) / 1.1 = 100 again.
                videoTrans_.X += (preScaleXWorldCoord - postScaleXWorldCoord) * scaleFactor_;
                videoTrans_.Y += (preScaleYWorldCoord - postScaleYWorldCoord) * scaleFactor_;
            }
            Invalidate();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Text that OnPaint centres on the control while no image is shown; setting it does not
        /// repaint.
        /// </summary>
        public string Message
        {
            get { return statusMsg_; }
            set { statusMsg_ = value; }
        }

        #endregion


        
    }
}
