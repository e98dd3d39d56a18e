/*
 * Interactive grid editor for trying out a ContourWalker: a stride_ by height_ byte buffer is
 * drawn as scaled cells, left-dragging paints cells, middle-dragging sets a window rectangle that
 * is handed to the walker, and a right click labels connected cells and groups them into fitted
 * lines. DoStuff walks the label array, recolours each processed cell and feeds its coordinates to
 * a set of LineFitting objects for each region; fitters whose final eigenvalue is below 1 become
 * segments in lines_, which OnPaint draws over the cells. Space restores all painted cells to the
 * unprocessed value so the walk can be repeated. Every mouse press also adds a cell coordinate to
 * points_, and the first, second and last of these drive a geometric overlay in OnPaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration
{
    class ContourWalkerCtl : Form
    {
        private const int threshold = 4;
        /// <summary>
        /// One byte per cell, indexed through w_.ToIndex; 0 means empty, 0x99 painted but not yet
        /// walked, 0x22 visited by DoStuff and 0x44 added to the fitter that matched it best.
        /// </summary>
        byte[] pixBuf;
        ContourWalker w_ = new ContourWalker();


        /// <summary>
        /// Rectangle in cell units, not pixels; its origin comes from a middle press and its size
        /// from middle dragging.
        /// </summary>
        Rectangle window_;

        /// <summary>
        /// scale is the pixel size of one grid cell; stride_ equals the width, so rows in the
        /// buffer carry no padding.
        /// </summary>
        private int  scale = 10,
                     height_ = 50,stride_ = 50;

        struct Line
        {
            internal PointF a, b;

        }
        Color[] Colors = new Color[]
        {
             Color.White,
             Color.Red,
             Color.Yellow,
             Color.Blue,
             Color.Green
        };


        int[,] lBuf = new int[4, 2];
        Line[] lineBuf = new Line[4];
        /// <summary>
        /// Segments in cell coordinates, rebuilt by each DoStuff run and cleared by the space key.
        /// </summary>
        List<Line> lines_ = new List<Line>();
        /// <summary>
        /// Cell coordinates of every mouse press; nothing removes entries, so the overlay in
        /// OnPaint always uses the first two presses as A and B.
        /// </summary>
        List<Point> points_ = new List<Point>();


        /// <summary>
        /// The walker first gets a null image so its dimensions, and with them ToIndex, are usable
        /// before DoStuff passes the real buffer; the extra 50 pixels of form size leave room
        /// beyond the 500 by 500 grid.
        /// </summary>
        internal unsafe ContourWalkerCtl()
        {
            BackColor = Color.FloralWhite;
            DoubleBuffered = true;
            pixBuf = new byte[stride_ * height_];
            w_.SetImage(null, stride_, stride_, height_);
            w_.Window = new Rectangle(0, 0, stride_, height_);
            Size = new Size(stride_ * scale + 50, height_ * scale + 50);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            for (int j = 0; j < height_; j++)
                for (int i = 0; i < stride_; i++)

                {
                    Brush b = Brushes.Green;
                    // Colours follow the pixBuf states: any other nonzero value stays green, and
                    // zero cells only get their grey outline.
                    Byte c = pixBuf[w_.ToIndex(i, j)];
                    if (c == 0x22) b = Brushes.Red;
                    if (c == 0x44) b = Brushes.Magenta;
                    if (c == 0x66) b = Brushes.Cyan;


                    if (c != 0)
                        g.FillRectangle(b, i * scale, j * scale, scale, scale);
                    g.DrawRectangle(Pens.DarkGray, i * scale, j * scale, scale, scale);
                    // Half a cell of offset moves line end points from a cell's corner to its
                    // centre, e.g. cell (3,4) maps to pixel (35,45) with scale 10.
                    int p = (int)(scale * 0.5f);
                    for (int m = 0; m < lines_.Count; m++)
                    {
                        g.DrawLine(Pens.DarkGreen, lines_[m].a.X * scale + p, lines_[m].a.Y * scale + p,
                            lines_[m].b.X * scale + p, lines_[m].b.Y * scale + p);
                    }

                }

            // An alpha of 20 keeps the window rectangle translucent over the cells.
            g.FillRectangle(new SolidBrush(Color.FromArgb(20, Color.Blue)), window_.X * scale, window_.Y * scale, window_.Width * scale, window_.Height * scale);
            
            // The overlay needs two presses for the red base line A-B and a later press P.
            if (points_.Count < 3) return;
            Point A = points_[0], B = points_[1], P = points_[points_.Count-1];

            g.DrawLine(Pens.Red, A.X * scale, A.Y * scale, B.X * scale, B.Y * scale);

            double x1 = B.X, y1 = B.Y, x0 = A.X, y0 = A.Y, x2 = P.X, y2 = P.Y;

            double rate = 1.0;

            // a is twice the square of the cross product of B−A and P−A; because the Gram
            // determinant lenA·lenB−ab² equals that squared cross product, k =
            // a/(lenA+lenB+√((lenA−lenB)²+4ab²)) works out to the smaller eigenvalue of the Gram
            // matrix of P−A and P−B.
            double a = y1 * x2 - y2 * x1 - x2 * y0 + x1 * rate * y0 + y2 * x0 - y1 * rate * x0;
            a = a*a * 2;

            double b1 = -y0 * rate + y2;
            double b2 = -x2 + rate * x0;
            // (b1, b2) is P−A turned by a right angle, so lenA is |P−A|²; lenB below is |P−B|².
            double lenA = b1 * b1 + b2 * b2;

            // ab is the dot product (P−A)·(P−B). Example A=(0,0), B=(1,0), P=(0,1): a=2, lenA=1,
            // lenB=2, ab=1, so k=2/(3+√5)≈0.382, the smaller eigenvalue of [[1,1],[1,2]].
            double ab = (-y0 * rate + y2) * (y2 - y1*rate) + (-x2 + rate*x0)*(x1*rate - x2);
            double a2 = y2 - y1*rate;
            double a3 = x1*rate - x2;
            a2 *= a2;
            a3 *= a3;
            double lenB = a2 + a3;
            double div = lenA - lenB;
            double k = a / (lenA + lenB + System.Math.Sqrt(div*div + 4*ab*ab));

            // The blue segment starts at P and runs along A's coordinates scaled by k.
            g.DrawLine(Pens.Blue, P.X * scale, P.Y * scale, P.X * scale + (int)(A.X * scale * k), P.Y * scale + (int)(A.Y * scale * k));

            // Requesting another paint from inside OnPaint makes the form redraw continuously.
            Invalidate();

        }




        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Holding the left button paints every cell the pointer passes over.
            if (e.Button == MouseButtons.Left)
                MouseClickColor();
            if (e.Button == MouseButtons.Middle)
            {
                // Width and height are counted in whole cells from the origin set on the middle
                // press; dragging above or left of it gives negative values.
                Point p = PointToClient(Control.MousePosition);
                window_.Width = p.X / scale - window_.X;
                window_.Height = p.Y / scale - window_.Y;
                w_.Window = window_;
                Invalidate();

            }


        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);


            if (e.Button == MouseButtons.Middle)
            {
                Point p = PointToClient(Control.MousePosition);
                window_.X = p.X / scale;
                window_.Y = p.Y / scale;
                Invalidate();

            }

            // This runs for every button, so middle presses and right clicks also add points.
            Point mousePoint1 = PointToClient(Control.MousePosition);
            int x = mousePoint1.X / scale;
            int y = mousePoint1.Y / scale;

            points_.Add(new Point( x, y));

            
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Invoke runs DoStuff synchronously on the form's thread, so the click handler returns
            // only after the walk has finished.
            if (e.Button == MouseButtons.Right)
                this.Invoke((EventHandler)((object a, EventArgs b) =>
                {
                    DoStuff();


                }));


        }
        /// <summary>
        /// Labels connected cells and assigns each painted cell to one of MAX_LINES line fitters
        /// per region, then turns the fitters that fit well into drawable segments.
        /// </summary>
        private unsafe void DoStuff()
        {
            Point mousePoint = PointToClient(Control.MousePosition);

            lines_.Clear();

            uint num_regions;

            fixed (byte * p0 = pixBuf)
                w_.SetImage(p0, stride_, stride_, height_);

            // As the loop below reads it, a negative entry starts a region and holds its number
            // negated, and is followed by one entry that gets skipped; positive entries are cell
            // indices plus one.
            int[] lab = w_.LabelConnectedPixels(0, out num_regions);

            int MAX_LINES = 10;
            // Ten new fitters per region on every run, so earlier fits never carry over.
            LineFitting[,] lf = new LineFitting[num_regions, MAX_LINES];
            for (int k = 0; k < num_regions; k++)
                for (int n = 0; n < MAX_LINES;n++ )
                    lf[k,n] = new LineFitting();

            

            Console.WriteLine("number: "  + num_regions);
            int region = 0;
            for (int i = 0; i < lab.Length; i++)
            {
                if (lab[i] > 0)
                {
                    // Only cells still in the painted state are processed; cells with any other
                    // value keep their colour.
                    if (pixBuf[lab[i] - 1] == 0x99)
                    {
                        pixBuf[lab[i] - 1] = 0x22;
                        // The empty loop and the synchronous Refresh delay each step, so the walk
                        // can be watched cell by cell.
                        for (int k = 0; k < 999999; k++)
                        { }
                        Refresh();

                        int x = w_.ToWindowX(lab[i] - 1);
                        int y = w_.ToWindowY(lab[i] - 1);
            
                        
                        // Region numbers from the markers start at 1, so r is the fitter row of
                        // the current region.
                        uint r = (uint)(region - 1);

                        // lfIndex and pfIndex hold the x and y to pair with the current cell; they
                        // start equal to it, so the early-exit branch adds the current cell
                        // itself.
                        int  lfMinIndex = -1, lfIndex = x, pfIndex = y;
                        double lfMinDist = double.MaxValue;
                        for (int m = 0; m < MAX_LINES;m++ )
                        {

                            double ev = lf[r, m].CheckEigenvalue(x, y);
                            Console.WriteLine(ev);
                            bool inside = lf[r, m].IsInside(x, y);

                            // If the eigenvalue is small, then stop the loop at once.
                            // Update the line fitting with last fp and current cp.
                            if (ev < 0.5 && inside)
                            {
                                lfMinIndex = -1;

                                lf[r, m].AddPoint(lfIndex, pfIndex);
                                lfIndex = x;
                                pfIndex = y;
                                break;
                            }

                            // otherwise store min value and index of lf.
                            if (ev < lfMinDist && inside)
                            {
                                lfMinIndex = m;
                                lfMinDist = ev;
                            }

                            // if last index and min index found
                            if (m == MAX_LINES - 1 && lfMinIndex > -1)
                            {
                                // The cell turns magenta only when no fitter passed the 0.5 test
                                // but at least one reported it inside; if none was inside, the
                                // cell stays red and joins no fitter.
                                pixBuf[lab[i] - 1] = 0x44;
                                lf[r, lfMinIndex].AddPoint(x, y);
                                lf[r, lfMinIndex].AddPoint(lfIndex, pfIndex);
                                lfIndex = x;
                                pfIndex = y;
                            }
                        }
                    }
                }
                else if (lab[i] < 0)
                {
                    // Each marker sets the region for the cells that follow it.
                    region = -lab[i];
                    i++; // skip index per region
                }
            }
            // Only fitters whose overall eigenvalue is below 1 become drawn segments; fitters that
            // never received a point are tested the same way.
            for (int i = 0; i < num_regions; i++)
                for (int k = 0; k < MAX_LINES; k++)
                {
                    
                    double ev = lf[i, k].GetEigenvalue();
                    if (ev < 1)
                    {
                        Line l;
                        l = new Line();
                        l.a = (PointF)lf[i, k].GetStart();
                        l.b = (PointF)lf[i, k].GetEnd();
                        lines_.Add(l);                       
                    }
                 
                }
            lab = null;
            Invalidate();
            
        }

        
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.KeyChar == ' ')
            {
                // Every nonzero cell goes back to 0x99, which undoes the colours of a previous
                // walk but keeps the drawing.
                for (int i = 0; i < pixBuf.Length; i++)
                    if (pixBuf[i] != 0)
                        pixBuf[i] = 0x99;
                lines_.Clear();
                Invalidate();

            }

        }

        private void MouseClickColor()
        {
            Point pnt = PointToClient(Control.MousePosition);


            int x = pnt.X / scale;
            int y = pnt.Y / scale;

            // Cells outside the grid are ignored; the sign test is needed because small negative
            // pixel positions divide to cell 0.
            if (pnt.X < 0 || pnt.Y < 0 || x >= stride_ || y >= height_)
                return;

            pixBuf[w_.ToIndex(x, y)] = 0x99;
            // Refresh repaints synchronously so painted cells show during the drag.
            Refresh();
        }
        
        /// <summary>
        /// Steps x by one from begin toward end and moves y by ystep whenever the accumulated error
        /// drops below zero, yielding neither end point; example (0,0) to (3,1) yields (1,0) then
        /// (2,1), and an end whose X is not greater than begin's yields nothing.
        /// </summary>
        internal static IEnumerable<Point> BresLineOrig(Point begin, Point end)
        {

            Point nextPoint = begin;

            int deltax = end.X - begin.X;
            int deltay = end.Y - begin.Y;

            // Starting the error at half of deltax centres the rounding of y between rows.
            int error = deltax / 2;
            int ystep = 1;

            if (end.Y < begin.Y)
                ystep = -1;

            while (nextPoint.X < end.X)
            {

                if (nextPoint != begin)
                    yield return nextPoint;

                nextPoint.X += 1;
                error -= deltay;

                if (error < 0)
                {
                    nextPoint.Y += ystep;
                    error += deltax;
                }
            }
        }

    }
}
