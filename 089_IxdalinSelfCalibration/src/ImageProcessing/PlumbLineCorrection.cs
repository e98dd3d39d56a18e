/*
 * Fits the radial distortion coefficients K1 and K2 of a LensDistortion stage to the lines found
 * by a LineParameterizer stage. On each frame it runs PlumbLineCorrectionOptimizer and writes
 * accepted results back into the lens stage. The optimizer's options are exposed as pass-through
 * properties so the property grid can edit them. Connect must run before ProcessFrame, because it
 * finds both stages and builds a new optimizer; options forwarded before that stay on the
 * optimizer it replaces.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// FrameProcessor detecting lines in input image using LineParameterizer.
    /// </summary>
    internal class PlumbLineCorrection : FrameProcessor
    {
        private LineParameterizer lineParameterizer_;
        private LensDistortion lensDistortion_;
        private PlumbLineCorrectionOptimizer lensOptimizer_;

        /// <summary>
        /// Forwarded to the optimizer. When on, the part of a line's angle that spills into the
        /// next histogram bin is scaled by one minus that line's distance to the distortion center
        /// over the largest such distance.
        /// </summary>
        internal bool ExperimentalWeightByDistanceToCenter
        {
            get
            {
                return lensOptimizer_.WeightByDistanceToCenter;
            }

            set
            {
                lensOptimizer_.WeightByDistanceToCenter = value;
            }
        }

        public int NumberOfBins
        {
            get
            {
                return lensOptimizer_.NumberOfBins;
            }
            set
            {
                lensOptimizer_.NumberOfBins = value;
            }
        }

        internal bool IgnoreK2
        {
            get
            {
                return lensOptimizer_.IgnoreK2;
            }
            set
            {
                lensOptimizer_.IgnoreK2 = value;
            }
        }

        private bool manualMode_ = false;
        /// <summary>
        /// When true, Optimize only rebuilds the angle histogram at the current K1 and K2 and
        /// returns false, so ProcessFrame writes nothing back.
        /// </summary>
        internal bool ManualMode
        {
            get
            {
                return manualMode_;
            }
            set
            {
                manualMode_ = value;
            }
        }
        private int iterationRange_ = 2000;
        public int IterationRange
        {
            get
            {
                return iterationRange_;
            }
            set
            {
                iterationRange_ = value;
            }
        }

        private double optimizationRange_ = 0.2;
        /// <summary>
        /// Half-width of the search window around each coefficient, clamped to [1e-10, 0.5]; for
        /// example, K1 = 0.1 with a range of 0.2 searches from 1e-10 to 0.3.
        /// </summary>
        public double OptimizationRange
        {
            get
            {
                return optimizationRange_;
            }
            set
            {
                optimizationRange_ = value;
            }
        }

        /// <summary>
        /// lensDistortion_ is still null here; Connect replaces this optimizer once the lens stage
        /// is known.
        /// </summary>
        internal PlumbLineCorrection()
        {
            lensOptimizer_ = new PlumbLineCorrectionOptimizer(lensDistortion_);
        }

        internal override string Name
        {
            get
            {
                return "Plumb-line distortion correction";
            }
        }

        protected override Control CreateControl()
        {
            return CreatePropertyGrid(this, 150);
        }

        /// <summary>
        /// If several processors of one type are present, the last one in the array wins.
        /// </summary>
        internal override void Connect(FrameProcessor[] processors)
        {
            foreach (FrameProcessor p in processors)
            {
                if (p is LineParameterizer)
                {
                    lineParameterizer_ = p as LineParameterizer;
                }
                if (p is LensDistortion)
                {
                    lensDistortion_ = p as LensDistortion;
                }
            }
            lensOptimizer_ = new PlumbLineCorrectionOptimizer(lensDistortion_);
            lensOptimizer_.lineParameterizer_ = lineParameterizer_;
        }

        internal override void DrawUserInterfaceOverlay(Graphics overlay, FrameProcessor.ToolStates state)
        {
            if (lensOptimizer_ != null)
            {
                lensOptimizer_.DrawOverlay(overlay);
            }
        }

        internal override void ProcessFrame(ref Bitmap image, Graphics overlay)
        {
            if (lineParameterizer_ == null)
            {
                return;
            }
            int numLines;
            Line[] lines = lineParameterizer_.GetLines(out numLines);

            double k1 = lensDistortion_.K1;
            double k2 = lensDistortion_.K2;

            // The current coefficients are the starting point and are overwritten only when
            // Optimize reports success; the frame bitmap itself is not modified.
            if (lensOptimizer_.Optimize(lines, numLines, iterationRange_, optimizationRange_, manualMode_, ref k1, ref k2))
            {
                lensDistortion_.K1 = k1;
                lensDistortion_.K2 = k2;
            }

            lensOptimizer_.DrawOverlay(overlay);
        }

        internal override void Cancel()
        {
            lensOptimizer_.Cancel();
        }
    }
}
