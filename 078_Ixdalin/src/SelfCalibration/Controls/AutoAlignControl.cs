/*
 * Keeps a control's centre or right edge in place when its width changes, by moving Left by the
 * change in width; Left alignment leaves the control where it is.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Controls
{
    public class AutoAlignControl
    {
        public static AutoAlignControl SetAutoAlign(Control ctrl, Alignment align)
        {
            // The handler added to SizeChanged keeps the instance alive as long as the control, so
            // the return value need not be stored.
            return new AutoAlignControl(ctrl, align);
        }

        public enum Alignment
        {
            Left,
            Center,
            Right
        }

        private Alignment align_;
        private Control ctrl_;
        private Size size_;
        
        private AutoAlignControl(Control ctrl, Alignment align)
        {
            ctrl_ = ctrl;
            align_ = align;
            ctrl_.SizeChanged += new EventHandler(ctrl__SizeChanged);
            size_ = ctrl.Size;
        }

        private void ctrl__SizeChanged(object sender, EventArgs e)
        {
            // Example for Center: a width change from 100 to 140 gives diffx -40 and moves Left 20
            // pixels to the left; only width is considered.
            int diffx = size_.Width - ctrl_.Width;

            switch (align_)
            {
                case Alignment.Center:
                    ctrl_.Left += (diffx / 2);
                    break;
                case Alignment.Right:
                    ctrl_.Left += diffx;
                    break;
            }

            size_ = ctrl_.Size;
        }
    }
}
