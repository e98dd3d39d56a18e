using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Ixdalin.Controls;
using Ixdalin.SelfCalibration.ImageProcessing;
using Ixdalin.SelfCalibration.Mathmatics;
using Xunit;

namespace Ixdalin.SelfCalibration.Tests
{
    /// <summary>
    /// The rules the wizard's stages rest on: line detection, joining and filtering, grouping by
    /// vanishing point, its least-squares refinement, and the mask tool.
    /// </summary>
    public class RuleTests
    {
        private static Line L(double ax, double ay, double bx, double by)
        {
            return new Line(new PointD(ax, ay), new PointD(bx, by));
        }

        private static Bitmap Binary(Action<Graphics> draw)
        {
            Bitmap color = new Bitmap(200, 200, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(color))
            {
                g.Clear(Color.Black);
                draw(g);
            }
            Bitmap gray = AForge.Imaging.Filters.Grayscale.CommonAlgorithms.RMY.Apply(color);
            new AForge.Imaging.Filters.Threshold(128).ApplyInPlace(gray);
            color.Dispose();
            return gray;
        }

        [Fact]
        public void LineDetectorSplitsAPolylineAtItsCorner()
        {
            LineDetector detector = new LineDetector { WindowSize = 20 };
            Bitmap image = Binary(g =>
            {
                g.DrawLine(Pens.White, 20, 30, 150, 30);
                g.DrawLine(Pens.White, 150, 30, 150, 170);
            });
            detector.ProcessFrame(ref image, null);
            image.Dispose();

            List<Line> lines = detector.GetLines();
            Assert.Equal(2, lines.Count);
            lines.Sort();
            Assert.InRange(lines[0].len, 130, 141);
            Assert.InRange(lines[1].len, 120, 131);
            Assert.True(Math.Abs(lines[0].a.X - lines[0].b.X) < 2, "the longer piece is the vertical one");
            Assert.True(Math.Abs(lines[1].a.Y - lines[1].b.Y) < 2, "the shorter piece is the horizontal one");
        }

        [Fact]
        public void ParameterizerJoinsCollinearPiecesAndDropsShortAndOutsideLines()
        {
            Bitmap image = Binary(g =>
            {
                g.DrawLine(Pens.White, 10, 50, 80, 50);
                g.DrawLine(Pens.White, 90, 50, 180, 50);    // same line after a 10 px gap
                g.DrawLine(Pens.White, 20, 100, 32, 112);   // too short
                g.DrawLine(Pens.White, 20, 180, 180, 180);  // outside the sensitive area
            });
            LineDetector detector = new LineDetector { WindowSize = 10 };
            LineParameterizer parameterizer = new LineParameterizer { MinLineLength = 30 };
            FrameProcessor[] stage = { detector, parameterizer };
            parameterizer.Connect(stage);
            parameterizer.SensibleArea = new Rectangle(0, 0, 200, 150);
            parameterizer.SetUserLines(new List<Line> { L(5, 5, 30, 5) });

            detector.ProcessFrame(ref image, null);
            parameterizer.ProcessFrame(ref image, null);
            image.Dispose();

            int n;
            Line[] lines = parameterizer.GetLines(out n);
            Assert.Equal(2, n);
            Assert.True(lines[0].userLine);
            Assert.InRange(lines[1].len, 165, 172);
        }

        [Fact]
        public void GroupingFindsTwoPencilsAndAParallelFamily()
        {
            List<Line> lines = new List<Line>();
            PointD near = new PointD(900, 100), far = new PointD(-700, 200);
            for (int i = 0; i < 6; i++)
            {
                double y = 150 + i * 60;
                lines.Add(L(100, y, 100 + 250 * (near.X - 100) / 800, y + 250 * (near.Y - y) / 800));
                lines.Add(L(500, y + 20, 500 + 200 * (far.X - 500) / 1200, y + 20 + 200 * (far.Y - y - 20) / 1200));
                lines.Add(L(60 + i * 70, 20, 60 + i * 70 + 3, 160));
            }
            LineParameterizer parameterizer = new LineParameterizer();
            parameterizer.SetUserLines(lines);
            LineGrouping grouping = new LineGrouping { EnableDraw = false };
            FrameProcessor[] stage = { parameterizer, grouping };
            grouping.Connect(stage);
            Bitmap image = new Bitmap(600, 500);
            parameterizer.ProcessFrame(ref image, null);
            grouping.ProcessFrame(ref image, null);
            image.Dispose();

            List<LineGrouping.ResultSet> results = grouping.Results;
            Assert.Equal(3, results.Count);
            Assert.All(results, r => Assert.Equal(6, r.lines.Count));
            Assert.Contains(results, r => !r.infinite_ && r.covar.Median.Distance(near) < 2);
            Assert.Contains(results, r => !r.infinite_ && r.covar.Median.Distance(far) < 2);
            Assert.Contains(results, r => r.infinite_);
        }

        [Fact]
        public void VanishingPointFitConvergesToTheCommonPoint()
        {
            PointD vp = new PointD(420, -310);
            List<Line> lines = new List<Line>();
            for (int i = 0; i < 5; i++)
            {
                double x = 50 + 100 * i, y = 400 - 15 * i;
                // half a pixel of alternating noise, as detected edges have
                double e = i % 2 == 0 ? 0.5 : -0.5;
                lines.Add(L(x + e, y, x + 0.3 * (vp.X - x) - e, y + 0.3 * (vp.Y - y)));
            }

            PointD found = new OptimalVanishingPointFinder().Optimize(lines, new PointD(470, -260), 200);

            Assert.True(found.Distance(vp) < 5, "found " + found.X + ", " + found.Y);
        }

        private class CancellingModel : LevenbergMarquardt
        {
            internal int Calls;

            protected override unsafe bool EvaluateUnsafe(double* param, int m_dat, double* fvec)
            {
                if (++Calls == 3)
                {
                    Cancel();
                }
                fvec[0] = param[0] - 2;
                return true;
            }
        }

        [Fact]
        public void CancelledOptimizationKeepsTheStartAndReportsFailure()
        {
            CancellingModel model = new CancellingModel();
            double[] p = { 10 };
            double[] fjac = new double[1];

            int result = model.Iterate(1, 1, ref p, ref fjac, null, null, 100, false);

            Assert.Equal(-1, result);
            Assert.Equal(10, p[0]);
        }

        [Fact]
        public void MaskToolPaintsAndErasesRegionsThatClearEdges()
        {
            ImageMask mask = new ImageMask { BrushSize = 40 };
            int changes = 0;
            mask.MaskChanged += () => changes++;
            Canvas.TransformedMouseEventArgs paint = new Canvas.TransformedMouseEventArgs(new PointF(100, 100)) { MouseDown = true, MouseButton = 0 };

            Assert.False(mask.OnMouseAction(paint, FrameProcessor.ToolStates.VerifyTool));
            Assert.True(mask.OnMouseAction(paint, FrameProcessor.ToolStates.EditImageMask));
            Bitmap image = Binary(g => g.FillRectangle(Brushes.White, 0, 0, 200, 200));
            mask.ProcessFrame(ref image, null);
            Assert.Equal(0, image.GetPixel(100, 100).R);
            Assert.Equal(255, image.GetPixel(10, 10).R);
            image.Dispose();

            Canvas.TransformedMouseEventArgs erase = new Canvas.TransformedMouseEventArgs(new PointF(110, 90)) { MouseDown = true, MouseButton = 1 };
            mask.OnMouseAction(erase, FrameProcessor.ToolStates.EditImageMask);
            Assert.Empty(mask.GetMask().Regions);
            Assert.Equal(2, changes);
        }
    }
}
