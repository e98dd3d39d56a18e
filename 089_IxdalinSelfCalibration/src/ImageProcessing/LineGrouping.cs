using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// Groups the lines of the LineParameterizer by their common vanishing point. Each hypothesis
    /// is the intersection of two lines; a line supports it when the line from its midpoint to the
    /// point passes within InlierDistance pixels of both its end points. The best supported
    /// hypothesis takes its lines, and the search repeats on the rest, up to MaxNumberOfResults
    /// groups. A group's point is refined with OptimalVanishingPointFinder, and its covariance
    /// comes from the intersections of its line pairs that are not almost parallel. The first frame after a reset tries all
    /// pairs of the longest lines (brute force); later frames start from the previous points.
    /// </summary>
    internal class LineGrouping : FrameProcessor
    {
        /// <summary>
        /// One group of lines with the covariance of their intersections; sorts by decreasing
        /// number of lines.
        /// </summary>
        internal class ResultSet : IComparable<ResultSet>
        {
            internal List<Line> lines = new List<Line>();
            internal CovarianceMatrix covar;
            internal int ttlNumLines_;
            internal bool infinite_;

            public int CompareTo(ResultSet other)
            {
                return other.lines.Count.CompareTo(lines.Count);
            }
        }

        private struct Hypothesis
        {
            internal double X, Y, W;
        }

        private static readonly Color[] colors_ = { Color.Red, Color.Lime, Color.DodgerBlue, Color.Yellow, Color.Magenta, Color.Cyan };

        private LineParameterizer parameterizer_;
        private readonly object lock_ = new object();
        private List<ResultSet> results_ = new List<ResultSet>();
        private volatile bool bruteForce_ = false;
        private bool enableDraw_ = true;
        private bool drawFullLines_ = true;
        private int maxResults_ = 4;
        private int maxLines_ = 200;
        private int bruteForceLines_ = 60;
        private int updateLines_ = 20;
        private double inlierDistance_ = 2.0;
        private double minPairSine_ = 0.03;

        internal override string Name
        {
            get { return "Line Grouping"; }
        }

        internal override void Connect(FrameProcessor[] processors)
        {
            parameterizer_ = null;
            foreach (FrameProcessor p in processors)
            {
                if (p is LineParameterizer)
                {
                    parameterizer_ = p as LineParameterizer;
                    break;
                }
            }
        }

        /// <summary>True while a brute-force grouping runs.</summary>
        internal bool BruteForceUpdate
        {
            get { return bruteForce_; }
        }

        internal bool EnableDraw
        {
            get { return enableDraw_; }
            set { enableDraw_ = value; }
        }

        /// <summary>Draws each grouped line on to its finite vanishing point.</summary>
        internal bool DrawFullLines
        {
            get { return drawFullLines_; }
            set { drawFullLines_ = value; }
        }

        public int MaxNumberOfResults
        {
            get { return maxResults_; }
            set { maxResults_ = value; }
        }

        /// <summary>Largest distance (pixels) of a supporting line's end points from the line to the point.</summary>
        public double InlierDistance
        {
            get { return inlierDistance_; }
            set { inlierDistance_ = value; }
        }

        /// <summary>The groups of the last frame (a new list).</summary>
        internal List<ResultSet> Results
        {
            get
            {
                lock (lock_)
                {
                    return new List<ResultSet>(results_);
                }
            }
        }

        internal void ResetResults()
        {
            lock (lock_)
            {
                results_.Clear();
            }
        }

        internal override void Reset()
        {
            ResetResults();
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            if (parameterizer_ == null)
            {
                return;
            }
            int numLines;
            Line[] all = parameterizer_.GetLines(out numLines);
            List<Line> lines = new List<Line>(all);
            if (lines.Count > maxLines_)
            {
                lines.RemoveRange(maxLines_, lines.Count - maxLines_);
            }

            List<Hypothesis> seeds = new List<Hypothesis>();
            foreach (ResultSet r in Results)
            {
                PointD m = r.covar.Median;
                seeds.Add(r.infinite_ ? Direction(r) : new Hypothesis { X = m.X, Y = m.Y, W = 1 });
            }

            bool brute = seeds.Count == 0;
            bruteForce_ = brute;
            List<ResultSet> groups;
            try
            {
                groups = Group(lines, seeds, brute ? bruteForceLines_ : updateLines_, new PointD(image.Width / 2.0, image.Height / 2.0));
            }
            finally
            {
                bruteForce_ = false;
            }

            lock (lock_)
            {
                results_ = groups;
            }

            if (enableDraw_)
            {
                Draw(overlay, groups);
            }
        }

        private List<ResultSet> Group(List<Line> lines, List<Hypothesis> seeds, int pairLines, PointD center)
        {
            List<ResultSet> groups = new List<ResultSet>();
            List<Line> rest = new List<Line>(lines);
            while (groups.Count < maxResults_ && rest.Count >= 2)
            {
                List<Hypothesis> candidates = new List<Hypothesis>(seeds);
                int n = Math.Min(pairLines, rest.Count);
                for (int i = 0; i < n; i++)
                {
                    for (int j = i + 1; j < n; j++)
                    {
                        candidates.Add(Intersect(rest[i], rest[j]));
                    }
                }

                double bestScore = 0;
                Hypothesis best = default(Hypothesis);
                foreach (Hypothesis h in candidates)
                {
                    double score = 0;
                    int count = 0;
                    foreach (Line l in rest)
                    {
                        if (Supports(l, h))
                        {
                            score += l.len;
                            count++;
                        }
                    }
                    if (count >= 2 && score > bestScore)
                    {
                        bestScore = score;
                        best = h;
                    }
                }
                if (bestScore == 0)
                {
                    break;
                }

                ResultSet set = new ResultSet();
                set.ttlNumLines_ = lines.Count;
                foreach (Line l in rest)
                {
                    if (Supports(l, best))
                    {
                        set.lines.Add(l);
                    }
                }
                foreach (Line l in set.lines)
                {
                    rest.Remove(l);
                }
                Describe(set, best, center);
                groups.Add(set);
            }
            groups.Sort();
            return groups;
        }

        /// <summary>
        /// Sets the covariance of the pairwise intersections of the group's lines, centred on the
        /// refined vanishing point when it is finite.
        /// </summary>
        private void Describe(ResultSet set, Hypothesis h, PointD center)
        {
            List<PointD> points = new List<PointD>();
            int n = Math.Min(set.lines.Count, 30);
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    // Pairs of almost parallel lines intersect too uncertainly to count.
                    PointD p;
                    if (Math.Abs(Sine(set.lines[i], set.lines[j])) > minPairSine_
                        && set.lines[i].Intersect(set.lines[j], out p) == Line.IntersectResult.INTERESECTING)
                    {
                        points.Add(p);
                    }
                }
            }

            double norm = Math.Sqrt(h.X * h.X + h.Y * h.Y);
            set.infinite_ = Math.Abs(h.W) * 1e5 < norm;
            if (points.Count < 3)
            {
                // Parallel lines: points far out along the common direction, so the covariance is
                // degenerate and the point counts as infinite.
                double dx = h.X / norm, dy = h.Y / norm;
                if (!set.infinite_)
                {
                    dx = h.X / h.W - center.X;
                    dy = h.Y / h.W - center.Y;
                    double d = Math.Sqrt(dx * dx + dy * dy);
                    dx /= d;
                    dy /= d;
                }
                points.Clear();
                points.Add(new PointD(center.X + dx * 1e6, center.Y + dy * 1e6));
                points.Add(new PointD(center.X + dx * 2e6, center.Y + dy * 2e6));
                set.infinite_ = true;
            }

            CovarianceMatrix c = new CovarianceMatrix();
            c.Update(points);
            if (!set.infinite_)
            {
                PointD start = new PointD(h.X / h.W, h.Y / h.W);
                double range = Math.Max(100, start.Distance(center));
                PointD vp = new OptimalVanishingPointFinder().Optimize(set.lines, start, range);
                c.Init(vp.X, vp.Y, c.VarianceX, c.VarianceY, c.Covariance);
            }
            set.covar = c;
        }

        /// <summary>Sine of the angle between the two lines.</summary>
        private static double Sine(Line p, Line q)
        {
            return ((p.b.X - p.a.X) * (q.b.Y - q.a.Y) - (p.b.Y - p.a.Y) * (q.b.X - q.a.X)) / (p.len * q.len);
        }

        /// <summary>Homogeneous intersection of the two infinite lines.</summary>
        private static Hypothesis Intersect(Line p, Line q)
        {
            double[] lp = Cross(p.a.X, p.a.Y, 1, p.b.X, p.b.Y, 1);
            double[] lq = Cross(q.a.X, q.a.Y, 1, q.b.X, q.b.Y, 1);
            double[] v = Cross(lp[0], lp[1], lp[2], lq[0], lq[1], lq[2]);
            return new Hypothesis { X = v[0], Y = v[1], W = v[2] };
        }

        private static double[] Cross(double a0, double a1, double a2, double b0, double b1, double b2)
        {
            return new double[] { a1 * b2 - a2 * b1, a2 * b0 - a0 * b2, a0 * b1 - a1 * b0 };
        }

        private Hypothesis Direction(ResultSet r)
        {
            // The mean direction of the group's lines, as a point at infinity.
            double sx = 0, sy = 0;
            foreach (Line l in r.lines)
            {
                double dx = l.b.X - l.a.X, dy = l.b.Y - l.a.Y;
                // Lines have no orientation: each is turned to agree with the sum so far.
                if (dx * sx + dy * sy < 0)
                {
                    dx = -dx;
                    dy = -dy;
                }
                sx += dx;
                sy += dy;
            }
            return new Hypothesis { X = sx, Y = sy, W = 0 };
        }

        /// <summary>
        /// A line supports the point when the line from its midpoint towards the point passes
        /// within InlierDistance of both end points.
        /// </summary>
        private bool Supports(Line l, Hypothesis h)
        {
            double mx = (l.a.X + l.b.X) / 2, my = (l.a.Y + l.b.Y) / 2;
            double dx = h.X - mx * h.W, dy = h.Y - my * h.W;
            double d = Math.Sqrt(dx * dx + dy * dy);
            if (d == 0 || double.IsNaN(d))
            {
                return false;
            }
            dx /= d;
            dy /= d;
            double ea = Math.Abs((l.a.X - mx) * dy - (l.a.Y - my) * dx);
            double eb = Math.Abs((l.b.X - mx) * dy - (l.b.Y - my) * dx);
            return ea <= inlierDistance_ && eb <= inlierDistance_;
        }

        private void Draw(Graphics overlay, List<ResultSet> groups)
        {
            for (int g = 0; g < groups.Count; g++)
            {
                Color color = colors_[g % colors_.Length];
                using (Pen pen = new Pen(color, 2))
                using (Pen thin = new Pen(Color.FromArgb(90, color), 1))
                {
                    PointD vp = groups[g].covar.Median;
                    foreach (Line l in groups[g].lines)
                    {
                        overlay.DrawLine(pen, (PointF)l.a, (PointF)l.b);
                        if (drawFullLines_ && !groups[g].infinite_ && l.a.Distance(vp) < 1e5)
                        {
                            PointD near = l.a.Distance(vp) < l.b.Distance(vp) ? l.a : l.b;
                            overlay.DrawLine(thin, (PointF)near, (PointF)vp);
                        }
                    }
                }
            }
        }

        protected override Control CreateControl()
        {
            return CreatePropertyGrid(this, 80);
        }
    }
}
