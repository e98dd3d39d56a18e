/*
 * A CheckBox drawn as a button that sizes itself to its text and, on resize, moves Left to keep
 * its centre or right edge in place.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Ixdalin.SelfCalibration.Controls
{
    public class CheckButton : CheckBox
    {
        public enum Alignment
        {
            Left,
            Center,
            Right,
            None
        }

        private Alignment align_ = Alignment.Center;
        private Size size_;

        public Alignment AutoAlign
        {
            get { return align_; }
            set { align_ = value; }
        }

        /// <summary>
        /// Always reports true and ignores assignments while the base AutoSize stays off, so the
        /// size is set only in OnTextChanged.
        /// </summary>
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get { return true; }
            set { }
        }

        public CheckButton()
            : base()
        {
            size_ = this.Size;
            this.Appearance = Appearance.Button;
            // Clicking does not toggle Checked; the owner has to set it.
            this.AutoCheck = false;
            base.AutoSize = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Height becomes the larger of the default and minimum heights, or the text height if
            // that is taller. Width only grows, to the text width plus the height as padding plus
            // any image width. Example: on a 75-wide, 24-high button, text measuring 120 wide
            // gives width 144.
            Size s = new Size(this.Width, Math.Max(this.DefaultSize.Height, this.MinimumSize.Height));
            if (!String.IsNullOrEmpty(this.Text))
            {
                Size txtSize = TextRenderer.MeasureText(this.Text, this.Font);
                if (txtSize.Height > s.Height)
                {
                    s.Height = txtSize.Height;
                }
                if (txtSize.Width > s.Width)
                {
                    s.Width = txtSize.Width + s.Height;
                    if (this.Image != null)
                    {
                        s.Width += this.Image.Width;
                    }
                }
            }
            this.Size = s;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Center uses diffx / 2, which truncates toward zero, so a change from 75 to 144 moves
            // Left by -34. None and Left never move, and nothing moves in the designer or without
            // text.
            if (!this.DesignMode && !String.IsNullOrEmpty(this.Text))
            {
                int diffx = size_.Width - this.Width;

                switch (align_)
                {
                    case Alignment.Center:
                        this.Left += (diffx / 2);
                        break;
                    case Alignment.Right:
                        this.Left += diffx;
                        break;
                }
            }
            // The size is recorded in every case, so the next change is measured from the current
            // size.
            size_ = this.Size;
        }
    }
}
