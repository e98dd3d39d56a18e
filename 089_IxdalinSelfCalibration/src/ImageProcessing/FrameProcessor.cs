/*
 * Abstract base for processors that handle one image frame at a time and can expose a Windows
 * Forms control. Subclasses implement ProcessFrame and may override CreateControl and the empty
 * virtual hooks. InitControl builds the control once, and the Enabled setter keeps that control's
 * enabled state in step with the processor, marshalling to the UI thread when needed.
 */
using static Ixdalin.Controls.Canvas;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    abstract class FrameProcessor
    {
        private Control control_ = null;
        private bool enabled_ = true;
        internal bool fullOverlay_ = true; 

        protected FrameProcessor()
        {
        }
        internal bool FullOverlay
        {
            get { return fullOverlay_; }
            set { fullOverlay_ = value; }
        }

        /// <summary>
        /// A list of tool states.
        /// </summary>
        internal enum ToolStates
        {
            EditLineTool,
            VerifyTool,
            EditSensibleArea,
            EditImageMask,
            Undefined,
        }

        internal bool Enabled
        {
            get
            {
                return enabled_;
            }

            set
            {
                EventHandler eventHandler;

                // The field is set first, so the getter returns the new value at once even while
                // the control update is still queued.
                enabled_ = value;
                if (control_ != null)
                {
                    // The lambda captures this call's value, so a queued update applies exactly
                    // the state this set requested.
                    eventHandler = (sender, e) => control_.Enabled = value;
                    // Windows Forms controls must be touched on their owning thread; BeginInvoke
                    // queues the change without blocking the caller.
                    if (control_.InvokeRequired)
                    {
                        control_.BeginInvoke(eventHandler);
                    }
                    else
                    {
                        eventHandler(this, EventArgs.Empty);
                    }
                }
            }
        }

        internal abstract void ProcessFrame(ref Bitmap image, Graphics overlay);

        internal Control InitControl()
        {
            // The control is created only once, so later calls return the same instance.
            if (control_ == null)
            {
                control_ = CreateControl();
                // Applies any Enabled value that was set before the control existed.
                control_.Enabled = Enabled;
            }
            return control_;
        }

        internal virtual void Connect(FrameProcessor[] processors)
        {
        }

        internal virtual string Name => "Processor";

        internal virtual void DrawUserInterfaceOverlay(Graphics overlay, ToolStates state)
        {
        }

        internal virtual void Reset() { }

        internal virtual void Cancel() { }

        internal virtual bool OnMouseAction(TransformedMouseEventArgs args, ToolStates state) { return false; }

        protected virtual Control CreateControl()
        {
            return null;
        }


        /// <summary>
        /// Returns a grid that fills its parent, with the help pane hidden, for editing obj's
        /// properties.
        /// </summary>
        protected Control CreatePropertyGrid(object obj, int height)
        {
            return new PropertyGrid()
            {
                Dock = DockStyle.Fill,
                Height = height,
                SelectedObject = obj,
                HelpVisible = false,
            };
        }

            
    }
}
