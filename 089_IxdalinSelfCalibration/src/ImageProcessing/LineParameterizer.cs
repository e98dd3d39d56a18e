using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Ixdalin.Controls.Canvas;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// Turns the segments of the LineDetector into the lines the later stages use: collinear
    /// pieces whose directions differ less than SplitLinesByDirectionThreshold are joined, lines
    /// shorter than MinLineLength or outside the sensitive area are dropped, and the user's own
    /// lines are put first. With the EditLineTool the left mouse button draws a user line and the
    /// right button removes the nearest one; with EditSensibleArea the left button drags the
    /// sensitive area and the right button resets it.
    /// </summary>
    internal class LineParameterizer : FrameProcessor
    {
        internal delegate void UserLineChangedHandler(Line line, bool isNew);
        internal event UserLineChangedHandler UserLineChanged;

        internal delegate void SensibleAreaChangedHandler(Rectangle sensibleArea);
        internal event SensibleAreaChangedHandler SensibleAreaChanged;

        private LineDetector detector_;
        private readonly object lock_ = new object();
        private List<Line> lines_ = new List<Line>();
        private List<Line> userLines_ = new List<Line>();
        private Rectangle sensibleArea_ = Rectangle.Empty;
        private int minLineLength_ = 30;
        private float splitThreshold_ = 0.02f;
        private bool onlyUserLines_ = false;
        private bool showSensibleArea_ = false;
        private bool lockArea_ = false;
        private bool lockUserLines_ = false;
        private Color lineColor_ = Color.Transparent;
        private Color userLineColor_ = Color.Lime;

        // mouse edit state
        private bool dragging_ = false;
        private PointF dragStart_;
        private PointF dragEnd_;

        internal override string Name
        {
            get { return "Line Parameterizer"; }
        }

        internal override void Connect(FrameProcessor[] processors)
        {
            detector_ = null;
            foreach (FrameProcessor p in processors)
            {
                if (p is LineDetector)
                {
                    detector_ = p as LineDetector;
                    break;
                }
            }
        }

        public int MinLineLength
        {
            get { return minLineLength_; }
            set { minLineLength_ = value; }
        }

        /// <summary>
        /// Two collinear pieces are joined when 1 - |cos| of the angle between them is below this value.
        /// </summary>
        public float SplitLinesByDirectionThreshold
        {
            get { return splitThreshold_; }
            set { splitThreshold_ = value; }
        }

        public bool OnlyUserLines
        {
            get { return onlyUserLines_; }
            set { onlyUserLines_ = value; }
        }

        /// <summary>
        /// Colour the lines are drawn in on every frame; Transparent draws none.
        /// </summary>
        public Color LineColor
        {
            get { return lineColor_; }
            set { lineColor_ = value; }
        }

        internal bool ShowSensibleArea
        {
            get { return showSensibleArea_; }
            set { showSensibleArea_ = value; }
        }

        /// <summary>
        /// Only lines inside this rectangle count; Rectangle.Empty means the whole image.
        /// </summary>
        internal Rectangle SensibleArea
        {
            get { return sensibleArea_; }
            set
            {
                sensibleArea_ = value;
                if (SensibleAreaChanged != null)
                {
                    SensibleAreaChanged(sensibleArea_);
                }
            }
        }

        /// <summary>While locked, Reset keeps the sensitive area.</summary>
        internal void LockArea(bool locked)
        {
            lockArea_ = locked;
        }

        /// <summary>While locked, Reset keeps the user lines.</summary>
        internal void LockUserLines(bool locked)
        {
            lockUserLines_ = locked;
        }

        internal void ResetSensibleArea()
        {
            SensibleArea = Rectangle.Empty;
        }

        internal void ClearUserLines()
        {
            lock (lock_)
            {
                userLines_.Clear();
            }
            if (UserLineChanged != null)
            {
                UserLineChanged(null, false);
            }
        }

        internal List<Line> GetUserLines()
        {
            lock (lock_)
            {
                return new List<Line>(userLines_);
            }
        }

        /// <summary>
        /// Replaces the user lines; null clears them.
        /// </summary>
        internal void SetUserLines(List<Line> lines)
        {
            lock (lock_)
            {
                userLines_.Clear();
                if (lines != null)
                {
                    foreach (Line l in lines)
                    {
                        l.userLine = true;
                        userLines_.Add(l);
                    }
                }
            }
            if (UserLineChanged != null)
            {
                UserLineChanged(null, true);
            }
        }

        /// <summary>
        /// The lines of the last frame, user lines first, then by decreasing length.
        /// </summary>
        internal Line[] GetLines(out int numLines)
        {
            lock (lock_)
            {
                numLines = lines_.Count;
                return lines_.ToArray();
            }
        }

        internal override void Reset()
        {
            lock (lock_)
            {
                lines_.Clear();
                if (!lockUserLines_)
                {
                    userLines_.Clear();
                }
            }
            if (!lockArea_)
            {
                sensibleArea_ = Rectangle.Empty;
            }
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            List<Line> result = new List<Line>();
            if (!onlyUserLines_ && detector_ != null && detector_.Enabled)
            {
                Rectangle area = sensibleArea_.IsEmpty ? new Rectangle(0, 0, image.Width, image.Height) : sensibleArea_;
                foreach (Line l in JoinCollinear(detector_.GetLines()))
                {
                    if (l.len >= minLineLength_ && Inside(area, l.a) && Inside(area, l.b))
                    {
                        result.Add(l);
                    }
                }
            }

            lock (lock_)
            {
                result.AddRange(userLines_);
                result.Sort();
                lines_ = result;
            }

            if (lineColor_.A != 0)
            {
                using (Pen pen = new Pen(lineColor_, 2))
                {
                    foreach (Line l in result)
                    {
                        overlay.DrawLine(pen, (PointF)l.a, (PointF)l.b);
                    }
                }
            }
        }

        /// <summary>
        /// Joins pieces that lie on one line: directions within the threshold, the end points of
        /// one at most 2 pixels off the other's line, and a gap shorter than MinLineLength.
        /// </summary>
        private List<Line> JoinCollinear(List<Line> pieces)
        {
            bool joined = true;
            while (joined)
            {
                joined = false;
                for (int i = 0; i < pieces.Count && !joined; i++)
                {
                    for (int j = i + 1; j < pieces.Count && !joined; j++)
                    {
                        Line m = Join(pieces[i], pieces[j]);
                        if (m != null)
                        {
                            pieces[i] = m;
                            pieces.RemoveAt(j);
                            joined = true;
                        }
                    }
                }
            }
            return pieces;
        }

        private Line Join(Line p, Line q)
        {
            if (p.len <= 0 || q.len <= 0)
            {
                return null;
            }
            double dxp = (p.b.X - p.a.X) / p.len, dyp = (p.b.Y - p.a.Y) / p.len;
            double dxq = (q.b.X - q.a.X) / q.len, dyq = (q.b.Y - q.a.Y) / q.len;
            if (1.0 - Math.Abs(dxp * dxq + dyp * dyq) >= splitThreshold_)
            {
                return null;
            }
            if (Distance(p, q.a) > 2 || Distance(p, q.b) > 2)
            {
                return null;
            }
            // The two end points farthest apart span the joined line; the pieces may overlap or
            // leave a gap of at most MinLineLength between them.
            PointD[] ends = { p.a, p.b, q.a, q.b };
            double span = 0;
            PointD s = p.a, e = p.b;
            for (int i = 0; i < 4; i++)
            {
                for (int k = i + 1; k < 4; k++)
                {
                    double d = ends[i].Distance(ends[k]);
                    if (d > span)
                    {
                        span = d;
                        s = ends[i];
                        e = ends[k];
                    }
                }
            }
            if (span > p.len + q.len + minLineLength_)
            {
                return null;
            }
            return new Line(s, e);
        }

        /// <summary>Distance of point x from the infinite line through l.</summary>
        private static double Distance(Line l, PointD x)
        {
            return Math.Abs((l.b.X - l.a.X) * (x.Y - l.a.Y) - (l.b.Y - l.a.Y) * (x.X - l.a.X)) / l.len;
        }

        private static bool Inside(Rectangle r, PointD p)
        {
            return p.X >= r.Left && p.X <= r.Right && p.Y >= r.Top && p.Y <= r.Bottom;
        }

        internal override void DrawUserInterfaceOverlay(Graphics overlay, ToolStates state)
        {
            lock (lock_)
            {
                using (Pen pen = new Pen(userLineColor_, 2))
                {
                    foreach (Line l in userLines_)
                    {
                        overlay.DrawLine(pen, (PointF)l.a, (PointF)l.b);
                    }
                    if (dragging_ && state == ToolStates.EditLineTool)
                    {
                        overlay.DrawLine(pen, dragStart_, dragEnd_);
                    }
                }
            }

            if (showSensibleArea_ || state == ToolStates.EditSensibleArea)
            {
                RectangleF area = dragging_ && state == ToolStates.EditSensibleArea ? Normalize(dragStart_, dragEnd_) : sensibleArea_;
                if (!area.IsEmpty)
                {
                    using (Pen pen = new Pen(Color.Orange, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    {
                        overlay.DrawRectangle(pen, area.X, area.Y, area.Width, area.Height);
                    }
                }
            }
        }

        internal override bool OnMouseAction(TransformedMouseEventArgs args, ToolStates state)
        {
            if (state != ToolStates.EditLineTool && state != ToolStates.EditSensibleArea)
            {
                return false;
            }

            if (args.MouseButton == 1 && args.MouseDown)
            {
                if (state == ToolStates.EditSensibleArea)
                {
                    ResetSensibleArea();
                }
                else
                {
                    RemoveUserLine(new PointD(args.Position.X, args.Position.Y));
                }
                return true;
            }

            if (args.MouseButton != 0)
            {
                return false;
            }

            if (args.MouseDown)
            {
                if (!dragging_)
                {
                    dragging_ = true;
                    dragStart_ = args.Position;
                }
                dragEnd_ = args.Position;
                return true;
            }

            if (dragging_)
            {
                dragging_ = false;
                dragEnd_ = args.Position;
                if (state == ToolStates.EditSensibleArea)
                {
                    RectangleF r = Normalize(dragStart_, dragEnd_);
                    if (r.Width > 2 && r.Height > 2)
                    {
                        SensibleArea = Rectangle.Round(r);
                    }
                }
                else
                {
                    Line l = new Line(new PointD(dragStart_.X, dragStart_.Y), new PointD(dragEnd_.X, dragEnd_.Y));
                    if (l.len > 5)
                    {
                        l.userLine = true;
                        lock (lock_)
                        {
                            userLines_.Add(l);
                        }
                        if (UserLineChanged != null)
                        {
                            UserLineChanged(l, true);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>Removes the user line nearest to p, if it passes within 10 pixels.</summary>
        private void RemoveUserLine(PointD p)
        {
            Line nearest = null;
            double best = 10;
            lock (lock_)
            {
                foreach (Line l in userLines_)
                {
                    double d = Math.Min(Distance(l, p), Math.Min(l.a.Distance(p), l.b.Distance(p)));
                    bool between = (p.X - l.a.X) * (l.b.X - l.a.X) + (p.Y - l.a.Y) * (l.b.Y - l.a.Y) >= 0
                                && (p.X - l.b.X) * (l.a.X - l.b.X) + (p.Y - l.b.Y) * (l.a.Y - l.b.Y) >= 0;
                    if (!between)
                    {
                        d = Math.Min(l.a.Distance(p), l.b.Distance(p));
                    }
                    if (d < best)
                    {
                        best = d;
                        nearest = l;
                    }
                }
                if (nearest != null)
                {
                    userLines_.Remove(nearest);
                }
            }
            if (nearest != null && UserLineChanged != null)
            {
                UserLineChanged(nearest, false);
            }
        }

        private static RectangleF Normalize(PointF a, PointF b)
        {
            return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        protected override Control CreateControl()
        {
            return CreatePropertyGrid(this, 110);
        }
    }
}
