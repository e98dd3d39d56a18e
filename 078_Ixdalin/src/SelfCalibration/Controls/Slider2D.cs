using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Controls
{
    /// <summary>
    /// Slider control in two dimensions.
    /// </summary>
    public class Slider2D : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// sender is this for changes made by mouse dragging and null for changes made through
        /// ValueX or ValueY, so handlers can tell user input from code.
        /// </summary>
        public delegate void ValueChangedHandler(object sender, double x, double y);
        /// <summary>
        /// Called whenever either of the values is changed.
        /// </summary>
        public event ValueChangedHandler ValueChanged;

        /// <summary>
        /// Determines if the Y axis is locked, i.e. it has no impact on the ValueChangd event.
        /// </summary>
        public bool LockY
        {			
            get { return lockY_; }
            set { lockY_=value; }
        }
        /// <summary>
        /// Minimum x and y values
        /// </summary>
        public double Minimum 
        { 
            get { return min_; }
            set 
            { 
                // don't allow minimum to be higher than maximum
                if(value < max_)
                {
                    // A minimum at or above max_ is ignored without notice. Raising the minimum
                    // clamps both values but does not raise ValueChanged.
                    min_=value;
                    
                    // enforce value constraints
                    if(valueX_ < min_) valueX_=min_;
                    if(valueY_ < min_) valueY_=min_;
                }
            }
        }
        /// <summary>
        /// Maximum x and y values
        /// </summary>
        public double Maximum 
        { 
            get { return max_; }
            set 
            { 
                // don't allow maximum to be lower than minimum
                if(min_ < value)
                {
                    // A maximum at or below min_ is ignored. Lowering the maximum clamps both
                    // values but does not raise ValueChanged.
                    max_=value;
                    
                    // enforce value constraints
                    if(valueX_ > max_) valueX_=max_;
                    if(valueY_ > max_) valueY_=max_;
                }
            }
        }
        private int margin_ = 6;
        private double max_ = 1;
        private double valueX_ = 0.0;
        private double valueY_ = 0.0;
        private double min_ = 0.0;
        private bool drag_ = false;
        private bool lockY_ = false;

        /// <summary>
        /// Current value of the x-axis
        /// </summary>
        public double ValueX
        {
            get { return valueX_; }
            set
            {
                // Values outside the range are dropped rather than clamped. An in-range value
                // raises ValueChanged even if it equals the current one.
                if(value>= min_ && value <= max_)
                {
                    valueX_=value;
                    SendEvent(null);
                }
            }
        }
        /// <summary>
        /// Current value of the y-axis
        /// </summary>
        public double ValueY
        {
            get { return valueY_; }
            set
            {			
                // While LockY is set, ValueY cannot be changed from code.
                if(!lockY_ && value>=min_ && value<=max_)
                {
                    valueY_=value;
                    SendEvent(null);
                }
            }
        }
        /// <summary>
        /// Initialize a new instance of the Slider2D class.
        /// </summary>
        public Slider2D()
        {
            InitializeComponent();
            DoubleBuffered = true;
            Cursor=System.Windows.Forms.Cursors.Cross;
        }
        private void SendEvent(object sender)
        {
            Invalidate();
            if (ValueChanged!=null) ValueChanged(sender, valueX_, valueY_);
        }
        #region Painting

        /// <summary>
        /// Repaints the background of the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            
            Pen pen = (Enabled)?(SystemPens.ControlDark):(SystemPens.InactiveBorder);

            Graphics graph = e.Graphics;
            graph.SmoothingMode = SmoothingMode.HighQuality;
            graph.DrawRectangle(pen, 0, 0, Width-1, Height-1);

            // When locked, the guide is a horizontal line at mid height. Otherwise it runs
            // diagonally from bottom-left to top-right. It is drawn darker while dragging.
            float fromY = (lockY_)?(Height*0.5f):(Height - margin_);
            float toY = (LockY)?(fromY):(margin_);
            graph.DrawLine((drag_)?(SystemPens.ControlDarkDark):(pen), margin_, fromY, Width-margin_, toY);
        }
        /// <summary>
        /// Repaint of the foreground
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
            
            float range = (float)(max_-min_);
            float x = (float)((Width-2*margin_)*((valueX_-min_)/range));
            // A locked Y is drawn at the middle of the range, which is half the height.
            float y = (lockY_)?(range*0.5f):((float)(valueY_-min_));
            y = (float)((Height-2*margin_)*(1.0f-y/range));

            Graphics graph = e.Graphics;
            graph.SmoothingMode = SmoothingMode.HighQuality;
            // This shifts the 6 px marker so it is centred on the value point, which lies margin_
            // inside the edge. For example, with Width 106, a range of 1 and ValueX 0.5, x =
            // 94*0.5 = 47, then 50, so the marker spans 50..56 with its centre at 53.
            x-= 3.0f-margin_;
            y-= 3.0f-margin_;
            graph.FillEllipse(Brushes.White, x, y, 6.0f, 6.0f);
            graph.DrawEllipse(Enabled?Pens.Black:Pens.Gray, x, y, 6.0f, 6.0f);
        }

        #endregion Painting

        #region Mouse Handling

        /// <summary>
        /// Detect a drag and drop operation.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);

            // Dragging starts only on an enabled control. The repaint shows the darker guide line.
            drag_=Enabled;
            Invalidate();
        }
        /// <summary>
        /// Stop the drag and drop operation.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp (e);

            drag_=false;
            Invalidate();
        }
        /// <summary>
        /// Do the drag and drop operation.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove (e);

            if(drag_)
            {
                double range = max_-min_;
                
                // This is the inverse of the painting map. For example, with Width 106 and a range
                // of 1, e.X 53 gives (53-6)/94 = 0.5. Positions outside the margins are clamped to
                // the range.
                valueX_ = ((double)(e.X-margin_)/(double)(Width-2*margin_))*range+min_;
                if(valueX_<min_) valueX_=min_;
                if(valueX_>max_) valueX_=max_;
                
                if(!lockY_)
                {
                    // Y is inverted, so the top edge gives the maximum and the bottom edge gives
                    // the minimum.
                    valueY_ = (1.0-((double)(e.Y-margin_)/(double)(Height-2*margin_)))*range+min_;
                    if(valueY_<min_) valueY_=min_;
                    if(valueY_>max_) valueY_=max_;
                }
                // This is raised on every mouse move while dragging, even when the clamped values
                // did not change.
                SendEvent(this);
            }
        }
        #endregion Mouse Handling

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
