/*
 * Runs a camera self-calibration pipeline: it holds a set of frame processors and, on each
 * incoming image, runs one ordered subset of them chosen by a state machine. ProcessImage is the
 * per-frame entry point. It first applies any pending line-sensitivity settings, then runs the
 * processor array for the current state and, where that state calls for it, reads the inner (K_)
 * and outer (R_) orientation matrices from the calibration processor. The Run and Activate methods
 * switch states and reconfigure the processors, while run_ counts frames so the automatic stages
 * fall back to Done after a fixed number of runs. The same processor instances sit in all three
 * arrays, so a setting made for one stage carries into the others. Overlay drawing, mouse handling
 * and the side bar route through these arrays, and results are exported or restored through the
 * Calibration property or XML dump folders.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using System.Windows.Forms;

using Ixdalin.SelfCalibration;
using Ixdalin.SelfCalibration.Controls;
using Ixdalin.SelfCalibration.ImageProcessing;
using Ixdalin.SelfCalibration.Utilities;
using Ixdalin.SelfCalibration.Properties;

using DotNetMatrix;
using static Ixdalin.Controls.Canvas;
using System.IO;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace Ixdalin.SelfCalibration
{
    /// <summary>
    /// Owns every processor instance and the current State; callers drive it by calling
    /// ProcessImage once per frame after choosing a stage through the Run methods.
    /// </summary>
    public class CalibrationStageController
    {
        /// <summary>
        /// Number of distortion-correction frames before falling back to Done; because the check
        /// runs before run_ is incremented, three frames are processed (run_ 0, 1 and 2).
        /// </summary>
        private const int num_runs_distortionCorrectionStage_ = 2;
        /// <summary>
        /// Frame limit for automatic calibration and the number of clustering passes per frame;
        /// ProcessImage also uses num_runs_calibrationStage_ - 1 (7) as the array index where the
        /// re-run part of calibrationStage_ begins.
        /// </summary>
        private const int num_runs_calibrationStage_ = 8;

        /// <summary>
        /// Raised with the current k1/k2 whenever they are set directly, reset, loaded, or
        /// re-estimated each distortion-correction frame.
        /// </summary>
        internal delegate void LensDistortionChangedHandler(double k1, double k2);
        internal event LensDistortionChangedHandler LensDistortionChanged;

        /// <summary>
        /// Raised after pending sensitivity settings are applied in UpdateLineSensitivity, and
        /// after a dump is loaded.
        /// </summary>
        internal delegate void LineSensitivityChangedHandler(float value);
        internal event LineSensitivityChangedHandler LineSensitivityChanged;

        /// <summary>
        /// Calibration and DistortionCorrection end on their own after a fixed frame count; the
        /// loop states keep running until Stop or another Run call, and Done only applies lens
        /// correction and visualization.
        /// </summary>
        public enum State
        {
            // Calibration Stage:
            Calibration,

            // Lens Distortion Correction Stage:
            DistortionCorrection,
            /// <summary>
            /// Same processing as DistortionCorrection, but it never switches to Done by itself and
            /// puts plumb-line correction into manual mode.
            /// </summary>
            DistortionCorrectionLoop,

            /// <summary>
            /// FullLoop runs the whole calibration chain every frame; LineDetectionLoop disables
            /// the calibration, vanishing-point and grouping processors so only detected lines are
            /// shown.
            /// </summary>
            FullLoop,
            LineDetectionLoop,

            // idle
            Done,
        };

        /// <summary>
        /// Fired by every Activate method after state_ changes; starting automatic calibration
        /// fires it twice, first with FullLoop and then with Calibration.
        /// </summary>
        public delegate void StateChangedHandler(State s);
        public event StateChangedHandler StateChanged;

        /// <summary>
        /// Carries the reference height (box size) and the scale factor, in that order.
        /// </summary>
        internal delegate void ScaleFactorChangedHandler(float height, float scale);
        internal event ScaleFactorChangedHandler ScaleFactorChanged;

        /// <summary>
        /// Looks up text in the "Calibration" translation context.
        /// </summary>
        internal string tr(string text)
        {
            return Translator.Translate("Calibration", text);
        }

        internal State CurrentState
        {
            get { return state_; }
        }

        /// <summary>
        /// Every array below begins with sizer_, so each stage resizes the frame first.
        /// </summary>
        Resizer sizer_ = new Resizer();
        /// <summary>
        /// Order matters: each processor works on the frame left by the one before it, and indices
        /// 7–9 (lineGrouping_, vpFinder_, calibration_) are the part ProcessImage re-runs during
        /// clustering.
        /// </summary>
        FrameProcessor[] calibrationStage_;
        Calibration calibration_ = new Calibration();
        /// <summary>
        /// The arrays are built from field initializers, which run before this body, so none of the
        /// entries are null.
        /// </summary>
        internal CalibrationStageController()
        {
            calibrationStage_ = new FrameProcessor[] 
            { 
                sizer_,
                lensDist_,
                edgeDetector_,
                binThres_,
                mask_,
                lineDetector_,
                parametizer_,
                lineGrouping_,
                vpFinder_,
                calibration_ 
            };

            // Lens-distortion estimation shares the line-detection front end and ends in
            // plumb-line correction instead of vanishing-point analysis.
            distortionCorrectionStage_ = new FrameProcessor[] 
            {
                sizer_, lensDist_, edgeDetector_, binThres_, mask_, lineDetector_, parametizer_, plumbLineCorrection_
            };

            // Idle stage: correct lens distortion and draw the calibration result only.
            doneStage_ = new FrameProcessor[] { sizer_, lensDist_, calibVis_ };

            // Called while state_ is still Done and K_ is null, so SetScale and SetViewOrientation
            // only store settings and do not recompute the orientation.
            SetDefaultValues(true);
            SetViewOrientation(1);

            // A resized reference box updates the stored reference height and the reported camera
            // height.
            calibVis_.ScaleChanged += new CalibrationVisualizer.ScaleChangedHandler(OnBoxScaleChanged);

            // Any change to user lines, the mask or the sensible area invalidates clustering and
            // sets run_ back to 0.
            parametizer_.UserLineChanged += new LineParameterizer.UserLineChangedHandler(OnUserLineChanged);
            parametizer_.SensibleAreaChanged += new LineParameterizer.SensibleAreaChangedHandler(OnSensibleAreaChanged);
            mask_.MaskChanged += new ImageMask.MaskChangedHandler(OnMaskChanged);
        }

        LensDistortion lensDist_ = new LensDistortion();
        EdgeDetector edgeDetector_ = new EdgeDetector();
        BinaryThreshold binThres_ = new BinaryThreshold();
        LineDetector lineDetector_ = new LineDetector();
        VanishingPointFinder vpFinder_ = new VanishingPointFinder();
        LineGrouping lineGrouping_ = new LineGrouping();
        ImageMask mask_ = new ImageMask();
        LineParameterizer parametizer_ = new LineParameterizer();

        MetricRectification calibVis_ = new MetricRectification();
        CameraParameterCtrl paramCtrl_ = new CameraParameterCtrl();
        PlumbLineCorrection plumbLineCorrection_ = new PlumbLineCorrection();
        /// <summary>
        /// Starts in Done, so until a Run method is called frames only get lens correction and
        /// visualization.
        /// </summary>
        State state_ = State.Done;
        /// <summary>
        /// Initial image size; it is replaced by the real size of the first frame whose dimensions
        /// differ.
        /// </summary>
        int imageWidth_ = 704;
        int imageHeight_ = 576;
        /// <summary>
        /// Multiplier applied after dividing by referenceHeight_ when converting the geometric
        /// camera height to user units.
        /// </summary>
        float scaleFactor_ = 1.0f;
        float referenceHeight_ = 1.0f;
        /// <summary>
        /// Angle of the progress wheel in degrees; UpdateOverlay adds 30 on each call, so one full
        /// turn takes 12 redraws.
        /// </summary>
        int rotationStep_ = 1;
        Bitmap wheelImg_ = Resources.ui_progress_wheel;
        /// <summary>
        /// Draws the per-frame overlay. In Done it shows the calibration result; while busy it
        /// greys out the view with a status text and spinner; otherwise each calibration-stage
        /// processor draws its own interactive overlay.
        /// </summary>
        internal void UpdateOverlay(Graphics g, float width, float height, FrameProcessor.ToolStates state)
        {
            // A zero or negative view size leaves nothing to draw on, so the method returns early.
            if (width <= 0 || height <= 0)
            {
                return;
            }

            if (state_ == State.Done)
            {
                calibVis_.DrawOverlay(g);
            }
            else
            {
                // IsBusy also covers a brute-force line-grouping update, which shows an
                // initialization text instead of stage progress.
                if (IsBusy)
                {
                    String text = "Processing";
                    if (lineGrouping_.BruteForceUpdate)
                    {
                        // run_ is 0 on the first pass after a reset, so any later brute-force
                        // update is reported as re-initialization.
                        text = run_ == 0 ? "Initialization..." : "Re-Initialization...";
                    }
                    else if (state_ == State.Calibration)
                    {
                        // Progress such as "(3/8)" uses run_, which can reach 8 on the last
                        // calibration frame before Done is activated.
                        text = tr("Estimating camera parameters") + " (" + run_ + "/" + num_runs_calibrationStage_ + ")...";
                    }
                    else if (state_ == State.DistortionCorrection)
                    {
                        text = tr("Estimating lens distortion") + " (" + run_ + "/" + num_runs_distortionCorrectionStage_ + ")...";
                    }

                    // Half of the measured text width shifts the start left so the text block is
                    // roughly centred.
                    SizeF sz = g.MeasureString(text, SystemFonts.DefaultFont);
                    float textWidth = sz.Width / 2;
                    // The 0.5 offsets put the drawing on pixel centres; the spinner is drawn at
                    // (cx, cy) and the text 13 pixels to its right.
                    float cx = width / 2.0f - textWidth + 0.5f;
                    float cy = height / 2.0f + 0.5f;

                    // Resets the transform so the grey fill covers the whole view in view
                    // coordinates, whatever transform the caller set.
                    g.ResetTransform();
                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, Color.Gray)), 0, 0, width, height);
                    g.DrawString(text, SystemFonts.DefaultFont, Brushes.Honeydew, cx + 13, cy - SystemFonts.DefaultFont.Height / 2);
                    g.TranslateTransform(cx, cy);
                    // Rotation is applied after translating to (cx, cy), so the 16x16 wheel,
                    // offset by -7.5 pixels, spins about its own centre.
                    rotationStep_ = (rotationStep_ + 30) % 360;
                    g.RotateTransform(rotationStep_);
                    g.DrawImage(wheelImg_, -7.5f, -7.5f, 16, 16);
                }
                else
                {
                    // When not busy, calibrationStage_ processors draw here in every state except
                    // Done, including the distortion-correction and loop states.
                    foreach (FrameProcessor frameProcessor in calibrationStage_)
                    {
                        frameProcessor.DrawUserInterfaceOverlay(g, state);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the parameter control's translated texts and passes the unit suffix on for
        /// measurement labels.
        /// </summary>
        internal void SetLengthUnitSuffix(String u)
        {
            paramCtrl_.RefreshTextTranslation();
            calibVis_.UnitSuffix = u;
        }

        /// <summary>
        /// Offers the event to each processor of the active stage in array order and stops at the
        /// first one that handles it, so earlier processors take priority. Done uses doneStage_;
        /// every other state uses calibrationStage_.
        /// </summary>
        internal bool HandleMouseEvent(TransformedMouseEventArgs args, FrameProcessor.ToolStates state)
        {
            if (state_ != State.Done)
            {
                foreach (FrameProcessor frameProcessor in calibrationStage_)
                {
                    if (frameProcessor.OnMouseAction(args, state))
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (FrameProcessor frameProcessor in doneStage_)
                {
                    if (frameProcessor.OnMouseAction(args, state))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// sizer_ and lensDist_ are in both arrays and get the flag twice, which has no extra
        /// effect.
        /// </summary>
        internal void EnableFullOverlay(bool enable)
        {
            foreach (FrameProcessor frameProcessor in calibrationStage_)
            {
                frameProcessor.FullOverlay = enable;
            }

            foreach (FrameProcessor frameProcessor in doneStage_)
            {
                frameProcessor.FullOverlay = enable;
            }
        }

        ScrollableSideBarView sidebar_;
        /// <summary>
        /// Must run before any other side-bar work, since AddProcessorToUI and the collapse and
        /// enable handlers read sidebar_.
        /// </summary>
        internal Control CreateSideBar()
        {
            sidebar_ = new ScrollableSideBarView();
            sidebar_.Dock = DockStyle.Fill;
            sidebar_.SideBarView.DistributeFreeSpace = SideBar.FreeSpaceDistributionStyle.Stack;


            // Each processor is connected to the array it runs in, so it can reach its neighbours
            // in that stage.
            foreach (FrameProcessor frameProcessor in calibrationStage_)
            {
                this.AddProcessorToUI(frameProcessor, "Calibration Stage:");
                frameProcessor.Connect(calibrationStage_);
            }

            // plumbLineCorrection_ and calibVis_ appear only in their own stage arrays, so they
            // are added and connected separately.
            this.AddProcessorToUI(plumbLineCorrection_, "Distortion:");
            plumbLineCorrection_.Connect(this.distortionCorrectionStage_);

            this.AddProcessorToUI(calibVis_, "Done:");
            calibVis_.Connect(this.doneStage_);

            

            return sidebar_;
        }

        /// <summary>
        /// Set by OnEnabledChanged while it changes a container's Collapsed state, so
        /// OnCollapsedChanged can tell those changes apart from user clicks.
        /// </summary>
        bool mutex_ = false; // avoid recursive calls
        /// <summary>
        /// Docks the camera parameter control into the given parent and returns it.
        /// </summary>
        internal Control InitiateUI(Control parent)
        {
            this.paramCtrl_.Location = new System.Drawing.Point(0, 0);
            this.paramCtrl_.Dock = DockStyle.Fill;
            parent.Controls.Add(this.paramCtrl_);
            return paramCtrl_;
        }

        /// <summary>
        /// Wraps the processor's control in a titled side-bar container. The container's Tag points
        /// to the processor and the control's Tag to the container, so both handlers can find their
        /// counterpart. Calling OnEnabledChanged at once sets the initial icon and collapse state.
        /// </summary>
        private void AddProcessorToUI(FrameProcessor f, String prefix)
        {
            Control c = f.InitControl();
            if (f != null)
            {
                SidebarControlContainer s = sidebar_.SideBarView.AddControl(c, prefix +" \"" + f.Name + "\"");
                s.Tag = f;
                s.CollapsedChanged += new EventHandler(this.OnCollapsedChanged);
                c.EnabledChanged += new EventHandler(this.OnEnabledChanged);
                c.Tag = s;
                OnEnabledChanged(c, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Mirrors a processor control's Enabled flag in its container: enabled shows an ok icon
        /// and expands the section, disabled shows a warning icon and collapses it.
        /// </summary>
        private void OnEnabledChanged(object sender, EventArgs e)
        {
            // Without this guard, setting Collapsed would raise OnCollapsedChanged, which would
            // flip the processor's Enabled flag back.
            this.mutex_ = true;
            Control ctrl = sender as Control;
            SidebarControlContainer c = ctrl.Tag as SidebarControlContainer;

            if (ctrl.Enabled)
            {
                c.Image = Resources.ok_small;
                c.Collapsed = false;
            }
            else
            {
                c.Image = Resources.warning_small;
                c.Collapsed = true;
            }

            c.UpdateHeaderSize();
            this.mutex_ = false;
            c.Control.Invalidate();
        }

        /// <summary>
        /// A user-driven collapse or expand of a section toggles whether that processor runs, which
        /// in turn updates the icon through OnEnabledChanged.
        /// </summary>
        private void OnCollapsedChanged(object sender, EventArgs e)
        {
            if (!this.mutex_)
            {
                SidebarControlContainer s = sender as SidebarControlContainer;
                FrameProcessor f = s.Tag as FrameProcessor;
                f.Enabled = !f.Enabled;
            }
        }


        // Exchange parameters
        internal GeneralMatrix InnerOrientation
        {
            get { return K_; }
        }

        internal GeneralMatrix OuterOrientation
        {
            get { return R_; }
        }

        internal double K1
        {
            get { return lensDist_.K1; }
        }

        internal double K2
        {
            get { return lensDist_.K2; }
        }

        internal LensDistortion LensDistortion
        {
            get { return lensDist_; }
        }

        internal int UnscaledImageWidth
        {
            get { return imageWidth_; }
        }

        internal int UnscaledImageHeight
        {
            get { return imageHeight_; }
        }

        internal int ImageWidth
        {
            get { return sizer_.ScaleWidth(imageWidth_); }
        }

        internal int ImageHeight
        {
            get { return sizer_.ScaleHeight(imageHeight_); }
        }

        GeneralMatrix K_;
        /// <summary>
        /// Converts the height taken from K_ and R_ into user units. Example: geometric height 5,
        /// GroundLevel 0.5, offset 0, referenceHeight_ 0.4, scaleFactor_ 1 gives (5 - 0.5) / 0.4 *
        /// 1 = 11.25. Returns 0 until both matrices exist.
        /// </summary>
        internal float CameraHeight
        {
            get
            {
                if (R_ != null && K_ != null)
                {
                    double height = CalibrationUtil.GetCameraHeight(K_, R_);
                    height -= this.calibVis_.GroundLevel;
                    height -= this.calibVis_.ManualGroundPlaneOffset;
                    height /= referenceHeight_;
                    height *= scaleFactor_;
                    return (float)height;
                }
                return 0;
            }
        }

        /// <summary>
        /// True only after at least one frame has run since the last reset or clustering reset and
        /// both matrices are set.
        /// </summary>
        internal bool IsDone
        {
            get
            {
                return run_ > 0 && K_ != null && R_ != null;
            }
        }

        /// <summary>
        /// The loop states are never busy, so their overlays stay interactive.
        /// </summary>
        internal bool IsBusy
        {
            get
            {
                return state_ == State.Calibration || state_ == State.DistortionCorrection || lineGrouping_.BruteForceUpdate;
            }
        }

        internal bool IsLensCenterIgnored
        {
            get { return calibration_.IgnoreLensCenter; }
        }

        internal double ReferenceHeight
        {
            get
            {
                return this.referenceHeight_;
            }
        }

        /// <summary>
        /// Uses the sizer's output aspect when the sizer is enabled, otherwise the input aspect.
        /// </summary>
        public Point DisplayImageAspectRatio
        {
            get
            {
                Point ratio = sizer_.OutputImageAspectRatio;
                if (!sizer_.Enabled)
                {
                    ratio = sizer_.InputImageAspectRatio;
                }

                return ratio;
            }
        }

        /// <summary>
        /// Packs the matrices, lens parameters, camera height, unscaled image size and display
        /// aspect into a CalibrationData; returns null until both matrices exist. The scale factor
        /// is stored as ReferenceObjectHeight.
        /// </summary>
        public CalibrationData Calibration
        {
            get
            {
                if (R_ != null && K_ != null)
                {
                    Point aspect = DisplayImageAspectRatio;
                    return new CalibrationData(K_, R_,
                        lensDist_.K1, lensDist_.K2, lensDist_.CenterX, lensDist_.CenterY, lensDist_.InvScale,
                        CameraHeight,
                        this.imageWidth_, this.imageHeight_,
                        aspect.X, aspect.Y)
                    {
                        ReferenceObjectHeight = this.scaleFactor_
                    };
                }
                return null;
            }
            // Restores a saved calibration. run_ is set to 1 so IsDone can become true, and Done
            // is activated before the matrices are replaced. A null value resets everything with
            // zero distortion.
            set
            {
                run_ = 1;
                ActivateDoneState();

                // state_ is always Done after ActivateDoneState, so in practice this only requires
                // a non-null value.
                if (state_ == State.Done && value != null)
                {

                    K_ = value.InnerOrientation;
                    R_ = value.OuterOrientation;

                    // Applies the saved distortion centre as well as k1/k2, unlike
                    // SetLensDistortion, which sets only the coefficients.
                    lensDist_.SetParameter(value.LensDistortion.cx, value.LensDistortion.cy, value.LensDistortion.k1, value.LensDistortion.k2);
                    if (LensDistortionChanged != null)
                    {
                        LensDistortionChanged(value.LensDistortion.k1, value.LensDistortion.k2);
                    }

                    SetImageAspectRatio(value.ImageDimension.aspectX, value.ImageDimension.aspectY);
                    // The reference height is set to 1 and the saved ReferenceObjectHeight becomes
                    // the scale factor, matching the getter, which stores scaleFactor_ there.
                    SetScale(1.0f, value.ReferenceObjectHeight);

                    if (ScaleFactorChanged != null)
                    {
                        ScaleFactorChanged(referenceHeight_, scaleFactor_);
                    }

                    vpFinder_.Reset();

                    calibVis_.Initialize(K_, R_);
                    // Ground offsets are cleared first, so the GetCameraHeight call below measures
                    // the plain geometric height.
                    this.calibVis_.ManualGroundPlaneOffset = 0;
                    this.calibVis_.GroundLevel = 0;

                     if (R_ != null && K_ != null)
                     {
                        // Elevation is converted back to geometric units by dividing by the scale
                        // factor, skipped when the factor is zero or negative to avoid dividing by
                        // it. Example: elevation 6 with factor 2 gives 3, so GroundLevel =
                        // geometric height - 3.
                        double elevation = value.Elevation;
                        if (this.scaleFactor_ > 0)
                        {
                            elevation /= this.scaleFactor_;
                        }
                        this.calibVis_.GroundLevel = CalibrationUtil.GetCameraHeight(K_, R_) - elevation;
                        // Runs after GroundLevel is set, so CameraHeight reflects the restored
                        // elevation.
                        paramCtrl_.SetParameter(K_, R_, CameraHeight, calibration_.IgnoreLensCenter);
                     }
                }

                if (value == null)
                {
                    Reset(0, 0);
                }
            }
        }


        /// <summary>
        /// Takes the new reference height from the visualizer's box size and recomputes the
        /// measurement scale, e.g. scale factor 1 and box 0.4 gives 2.5.
        /// </summary>
        void OnBoxScaleChanged(object sender, float scale)
        {
            referenceHeight_ = calibVis_.BoxSize;

            calibVis_.MeasureScaleFactor = scaleFactor_ / referenceHeight_;
            paramCtrl_.SetParameter(K_, R_, CameraHeight, this.calibration_.IgnoreLensCenter);

            if (ScaleFactorChanged != null)
            {
                ScaleFactorChanged(referenceHeight_, scaleFactor_);
            }
        }

        /// <summary>
        /// User input that changes which lines take part invalidates all clustering results.
        /// </summary>
        void OnUserLineChanged(Line line, bool isNew)
        {
            ResetVanishingPointClustering();
        }

        void OnMaskChanged()
        {
            ResetVanishingPointClustering();
        }

        void OnSensibleAreaChanged(Rectangle sensibleArea)
        {
            ResetVanishingPointClustering(); 
        }

        /// <summary>
        /// Frames processed in the current stage; it drives progress text, brush opacity and the
        /// stage end checks, and is cleared by Reset and ResetVanishingPointClustering.
        /// </summary>
        int run_ = 0;
        GeneralMatrix R_ = null;
        /// <summary>
        /// Minimum line length kept for the calibration stages; distortion correction stores it
        /// here before raising the parameterizer's minimum.
        /// </summary>
        int lineLength_ = 0;
        float lineSensitivity_ = 0;
        /// <summary>
        /// Set when the sensitivity or image size changes; UpdateLineSensitivity applies the
        /// derived settings on the next frame and clears it.
        /// </summary>
        bool dirtyLineSensitivity_ = false;
        /// <summary>
        /// Lens auto-scale mode captured at Reset and restored on every stage activation, since
        /// activations can otherwise leave a different mode in place.
        /// </summary>
        ImageProcessing.AutoScaleMode lensMode_ = ImageProcessing.AutoScaleMode.Off;

        FrameProcessor[] distortionCorrectionStage_;
        FrameProcessor[] doneStage_;
        
        /// <summary>
        /// Starts automatic calibration with the given distortion coefficients as a fresh start.
        /// The area, user lines and mask are locked only while the processors reset, then unlocked
        /// before the stage is activated.
        /// </summary>
        public void RunSelfCalibration(float k1, float k2)
        {
            parametizer_.LockArea(true);
            parametizer_.LockUserLines(true);
            mask_.LockMask(true);

            Reset(k1, k2);
            lineGrouping_.ResetResults();

            parametizer_.LockArea(false);
            parametizer_.LockUserLines(false);
            mask_.LockMask(false);

            ActivateCalibrationState();
        }

        /// <summary>
        /// Enters FullLoop or LineDetectionLoop without resetting, so existing results and run_
        /// carry over.
        /// </summary>
        public void RunCalibrationLoop(bool onlyLineDetector)
        {
            ActivateLoopStage(onlyLineDetector);
        }

        /// <summary>
        /// Enters the looping distortion mode without a reset, so run_ continues from its current
        /// value.
        /// </summary>
        public void RunDistortionCorrectionLoop()
        {
            ActivateDistortionCorrectionStage(true);
        }

        /// <summary>
        /// Same reset sequence as RunSelfCalibration, without clearing line-grouping results,
        /// followed by the self-ending distortion-correction stage.
        /// </summary>
        public void RunDistortionCorrection(float k1, float k2)
        {
            parametizer_.LockArea(true);
            parametizer_.LockUserLines(true);
            mask_.LockMask(true);

            Reset(k1, k2);

            parametizer_.LockArea(false);
            parametizer_.LockUserLines(false);
            mask_.LockMask(false);

            ActivateDistortionCorrectionStage(false);
        }

        /// <summary>
        /// Resets every processor in all three arrays; shared ones such as sizer_ and lensDist_ are
        /// reset more than once. Then clears the run counter, the lens centre, the matrices and the
        /// parameter display.
        /// </summary>
        public void Reset(float k1, float k2)
        {
            // reset everything
            foreach (FrameProcessor frameProcessor in calibrationStage_)
            {
                frameProcessor.Reset();
            }

            foreach (FrameProcessor frameProcessor in doneStage_)
            {
                frameProcessor.Reset();
            }

            foreach (FrameProcessor frameProcessor in distortionCorrectionStage_)
            {
                frameProcessor.Reset();
            }

            
            // Zeroing run_ makes IsDone false and restarts both the progress count and the
            // clustering passes.
            run_ = 0;

            lensDist_.SetParameter(0, 0, k1, k2);
            lensDist_.OutputGrayScale = false;
            if (LensDistortionChanged != null)
            {
                LensDistortionChanged(k1, k2);
            }

            // Captured after the processor resets, so later stage activations restore whatever
            // mode lensDist_ has at this point.
            lensMode_ = lensDist_.AutoScaleType;

            calibVis_.Reset();
            K_ = R_ = null;

            paramCtrl_.SetParameter(null, null, 0, false);

            // Forcing the dirty flag makes the next frame reapply sensitivity settings even if the
            // value is unchanged.
            dirtyLineSensitivity_ = true;
            SetLineSensitivity(lineSensitivity_);
        }

        /// <summary>
        /// Discards vanishing points, line groups and calibration state and restarts the frame
        /// count, without touching lens or image settings.
        /// </summary>
        internal void ResetVanishingPointClustering()
        {
            vpFinder_.Reset();
            lineGrouping_.Reset();
            calibration_.Reset();
            run_ = 0;
        }

        /// <summary>
        /// Cancels work in all processors and, unless already idle, switches to Done, which pushes
        /// the current K_ and R_ (possibly null) to the visualizer and parameter control.
        /// </summary>
        public void Stop()
        {
            foreach (FrameProcessor frameProcessor in calibrationStage_)
            {
                frameProcessor.Cancel();
            }

            foreach (FrameProcessor frameProcessor in doneStage_)
            {
                frameProcessor.Cancel();
            }

            foreach (FrameProcessor frameProcessor in distortionCorrectionStage_)
            {
                frameProcessor.Cancel();
            }

            // The check avoids a redundant StateChanged event when Stop is called while already in
            // Done.
            if (state_ != State.Done)
            {
                ActivateDoneState();
            }
        }

        internal void ResetImageMask()
        {
            mask_.Reset();
        }
     
        internal void ResetUserLines()
        {
            parametizer_.ClearUserLines();
        }

        internal void ResetSensibleArea()
        {
            parametizer_.ResetSensibleArea();
        }

        /// <summary>
        /// Restores default settings: automatic aspect when requested, lens centre ignored, zero
        /// distortion, auto-scale off, sensitivity 0.75, box size 0.4 and scale factor 1.
        /// </summary>
        public void SetDefaultValues(bool resetAspectRatioCorrection)
        {
            // image sizer
            if (resetAspectRatioCorrection)
                SetAutomaticImageAspect(true);

            // Line detection and merging
            SetIgnoreLensCenter(true);
            SetLensDistortion(0, 0);
            SetLensDistortionClipping(ImageProcessing.AutoScaleMode.Off);
            ResetLineSensitivity();

            // With these defaults the measurement scale is 1 / 0.4 = 2.5.
            SetScale(0.4f, 1f);
        }

        public void ResetLineSensitivity()
        {
            SetLineSensitivity(0.75f);
        }

        /// <summary>
        /// Any reference axis other than YAxis, including a negated one set by SetTopView, counts
        /// as top view.
        /// </summary>
        public bool IsTopView()
        {
            return calibration_.OrientationReferenceAxis != ImageProcessing.Calibration.YAxis;
        }

        /// <summary>
        /// Top view uses the Z axis as reference, otherwise the Y axis. If top view is enabled
        /// while the current tilt lies in [-180, 0), the negated axis is applied instead.
        /// </summary>
        public void SetTopView(bool enable)
        {
            int orientation = enable ? ImageProcessing.Calibration.ZAxis : ImageProcessing.Calibration.YAxis;
            SetViewOrientation(orientation);

            // Tilt is read after the first SetViewOrientation call, which already recomputed R_
            // when a result exists.
            if (enable && paramCtrl_.Tilt < 0 && paramCtrl_.Tilt >= -180)
            {
                SetViewOrientation(-orientation);
            }
        }

        /// <summary>
        /// An argument of 0 toggles the calibration's reference axis between YAxis and ZAxis; any
        /// other value is set as given. The visualizer always gets the resulting axis.
        /// </summary>
        public void SetViewOrientation(int i)
        {
            if (i == 0)
            {
                int axis = calibration_.OrientationReferenceAxis;
                axis = axis == ImageProcessing.Calibration.YAxis ? ImageProcessing.Calibration.ZAxis : ImageProcessing.Calibration.YAxis;
                calibration_.OrientationReferenceAxis = axis;
                i = axis;
            }
            else
            {
                calibration_.OrientationReferenceAxis = i;
            }
            calibVis_.OrientationReferenceAxis = i;

            // With a finished calibration the outer orientation is recomputed from K_ for the new
            // axis, and the display is refreshed.
            if (K_ != null && state_ == State.Done)
            {
                R_ = calibration_.CalulateOuterOrientation(K_);
                calibVis_.Initialize(K_, R_);
                paramCtrl_.SetParameter(K_, R_, CameraHeight, calibration_.IgnoreLensCenter);
            }
        }

     

        /// <summary>
        /// Sets only the coefficients and leaves the distortion centre as it is.
        /// </summary>
        public void SetLensDistortion(float k1, float k2)
        {
            lensDist_.K1 = k1;
            lensDist_.K2 = k2;
            if (LensDistortionChanged != null)
            {
                LensDistortionChanged(k1, k2);
            }
        }

        public void SetLensDistortionClipping(ImageProcessing.AutoScaleMode mode)
        {
            lensDist_.AutoScaleType = mode;
        }

        /// <summary>
        /// Sets the visualizer's box size to value, and the measurement scale to scaleFactor /
        /// value, e.g. 0.4 and 1 give 2.5.
        /// </summary>
        public void SetScale(float value, float scaleFactor)
        {
            calibVis_.BoxSize = value;
            // The calibration processor's box size is fixed at 0.2 whatever value is passed.
            this.calibration_.BoxSize = 0.2f;
            calibVis_.MeasureScaleFactor = scaleFactor / value;

            referenceHeight_ = value;
            scaleFactor_ = scaleFactor;

            // The parameter display is refreshed only in Done, because other stages manage it
            // themselves.
            if (state_ == State.Done)
            {
                paramCtrl_.SetParameter(K_, R_, CameraHeight, calibration_.IgnoreLensCenter);
            }
        }

        /// <summary>
        /// True only when the sizer is active and actually changes the aspect ratio.
        /// </summary>
        public bool IsImageAspectRatioSet()
        {
            return sizer_.Enabled && sizer_.InputImageAspectRatio != sizer_.OutputImageAspectRatio;
        }

        public void SetAutomaticImageAspect(bool enable)
        {
            sizer_.AutomaticAspectRatio = enable;
            if (enable)
            {
                sizer_.Enabled = true;
            }
        }

        /// <summary>
        /// A negative component selects automatic aspect. Otherwise a zero component disables the
        /// sizer and any other pair is used as a fixed output ratio. Examples: (-1, 0) is
        /// automatic, (0, 0) disables resizing, (16, 9) fixes the ratio.
        /// </summary>
        public void SetImageAspectRatio(int x, int y)
        {
            bool enableAutomatic = x < 0 || y < 0;
            SetAutomaticImageAspect(enableAutomatic);

            if (!enableAutomatic)
            {
                sizer_.Enabled = (x != 0 && y != 0);
                sizer_.OutputImageAspectRatio = new Point(x, y);
            }
        }

        /// <summary>
        /// Switches between the rectified image and the full-box view. Grayscale lens output is
        /// only changed after a successful calibration.
        /// </summary>
        public void ShowRectifiedImage(bool show)
        {
            calibVis_.ShowRectifiedImage = show;
            calibVis_.ShowFullBox = !show;
            if (IsDone)
            {
                lensDist_.OutputGrayScale = !show;
            }
        }

        public void SetIgnoreLensCenter(bool ignore)
        {
            calibration_.IgnoreLensCenter = ignore;           
        }

        /// <summary>
        /// Marks the value dirty only when it changes; the settings derived from it are applied on
        /// the next frame. Also records the parameterizer's current minimum line length for later
        /// stage activations.
        /// </summary>
        public void SetLineSensitivity(float value)
        {
            if (lineSensitivity_ != value)
            {
                lineSensitivity_ = value;
                dirtyLineSensitivity_ = true;
            }
            lineLength_ = (parametizer_.MinLineLength);
        }

        /// <summary>
        /// Turns the 0–1 sensitivity into detector parameters, scaled so that 0.75 maps to v = 1.
        /// At 0.75 the window is 21, the split threshold 0.021 and the binary threshold 33; at 1.0,
        /// v ≈ 1.33 gives a window of 25 and threshold 41, and only user lines are used.
        /// </summary>
        void UpdateLineSensitivity()
        {
            if (dirtyLineSensitivity_)
            {
                float v = lineSensitivity_ / 0.75f;

                lineDetector_.WindowSize = (int)(9 + 12 * v);
                // Exactly 1 switches to user lines only, and the line detector is then disabled.
                parametizer_.OnlyUserLines = lineSensitivity_ == 1;
                lineDetector_.Enabled = !parametizer_.OnlyUserLines;

                parametizer_.SplitLinesByDirectionThreshold = (float)(0.001 + v * 0.02);

                binThres_.Threshold = (int)(8 + v * 25);
                lineGrouping_.MaxNumberOfResults = 4;

                vpFinder_.MaxNumberOfInputVanishingPoints = 5;
                // Changing detector parameters invalidates earlier clustering, so run_ is reset to
                // 0 as well.
                ResetVanishingPointClustering();

                if (LineSensitivityChanged != null)
                {
                    LineSensitivityChanged(lineSensitivity_);
                }
            }

            // Cleared outside the if, so the flag is always false after this call.
            dirtyLineSensitivity_ = false;
        }

        /// <summary>
        /// Processes one frame in place on the image, drawing onto overlay. A changed frame size
        /// marks the sensitivity settings dirty so they are recomputed for the new size before the
        /// stage runs.
        /// </summary>
        internal void ProcessImage(ref Bitmap image, Graphics overlay)
        {
            if (image.Width != imageWidth_ || image.Height != imageHeight_)
            {
                imageWidth_ = image.Width;
                imageHeight_ = image.Height;

                dirtyLineSensitivity_ = true;
            }

            // Must run before the processors so they see the current detector settings.
            UpdateLineSensitivity();

            // The loop states run the full chain every frame and update K_ and R_, but never
            // switch to Done on their own.
            if (state_ == State.FullLoop || state_ == State.LineDetectionLoop)
            {
                overlay.SmoothingMode = SmoothingMode.AntiAlias;
                overlay.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                // Calibration

                foreach (FrameProcessor frameProcessor in calibrationStage_)
                {
                    // state_ is checked before each processor, so if it becomes Done during the
                    // frame the remaining processors are skipped.
                    if (frameProcessor.Enabled && state_ != State.Done)
                    {
                        frameProcessor.ProcessFrame(ref image, overlay);
                    }
                }

                // Clustering re-runs grouping, vanishing-point finding and calibration (indices
                // 7–9) once for each pass still left, from run_ up to 7. The number of passes
                // drops as run_ grows, and there are none once run_ reaches 8.
                if (vpFinder_.EnableClustering)
                {
                    for (int i = run_; i < num_runs_calibrationStage_; i++)
                    {
                        // Opacity rises across the passes. Example with run_ = 0: passes 0..7 give
                        // 1/9 up to 8/9; with run_ = 3 they go from 1/6 to 5/6. It is reset to 1
                        // afterwards.
                        calibration_.BrushOpacity = (i - run_ + 1) / ((float)(num_runs_calibrationStage_ - run_ + 1));
                        // Full lines are drawn only on the last pass, i = 7.
                        lineGrouping_.DrawFullLines = i == (num_runs_calibrationStage_ - 1);
                        // Starts at index num_runs_calibrationStage_ - 1, which in the ten-element
                        // array selects lineGrouping_, vpFinder_ and calibration_.
                        for (int j = num_runs_calibrationStage_ - 1; j < calibrationStage_.Length; j++)
                        {
                            FrameProcessor frameProcessor = calibrationStage_[j];
                            if (frameProcessor.Enabled && state_ != State.Done)
                            {
                                frameProcessor.ProcessFrame(ref image, overlay);
                            }
                        }
                    }
                    calibration_.BrushOpacity = 1.0f;
                }

                // camera matrix
                K_ =  calibration_.GetInnerOrientation();
                R_ = calibration_.GetOuterOrientation();

                // run_ keeps growing in the loop states; its only effect here is fewer clustering
                // passes per frame.
                run_++;
            }
            else if (state_ == State.Calibration)
            {
                foreach (FrameProcessor frameProcessor in calibrationStage_)
                {
                    if (frameProcessor.Enabled && state_ != State.Done)
                    {
                        frameProcessor.ProcessFrame(ref image, overlay);
                    }
                }

                // Same clustering passes as the loop states, without forcing full-line drawing.
                if (vpFinder_.EnableClustering)
                {
                    for (int i = run_; i < num_runs_calibrationStage_; i++)
                    {
                        calibration_.BrushOpacity = (i - run_ + 1) / ((float)(num_runs_calibrationStage_ - run_ + 1));
                       
                        for (int j = num_runs_calibrationStage_ - 1; j < calibrationStage_.Length; j++)
                        {
                            FrameProcessor frameProcessor = calibrationStage_[j];
                            if (frameProcessor.Enabled && state_ != State.Done)
                            {
                                frameProcessor.ProcessFrame(ref image, overlay);
                            }
                        }
                    }
                    calibration_.BrushOpacity = 1.0f;
                }

                // camera matrix
                K_ = calibration_.GetInnerOrientation();
                R_ = calibration_.GetOuterOrientation();

                // Checked before the increment: when run_ reaches 8 on the ninth frame Done is
                // activated, and run_ ends at 9.
                if (run_ >= num_runs_calibrationStage_)
                {
                    ActivateDoneState();
                }

                run_++;
            }
            else if (state_ == State.DistortionCorrection || state_ == State.DistortionCorrectionLoop)
            {
                // Distortion correction runs without vanishing-point steps and re-reports k1/k2
                // after every frame.
                foreach (FrameProcessor frameProcessor in distortionCorrectionStage_)
                {
                    if (frameProcessor.Enabled && state_ != State.Done)
                    {
                        frameProcessor.ProcessFrame(ref image, overlay);
                    }
                }

                // Shrinks the search range on each frame, starting from 0.4 set at activation:
                // 0.34, 0.289, 0.2457.
                plumbLineCorrection_.OptimizationRange *= 0.85;

                if (LensDistortionChanged != null)
                {
                    LensDistortionChanged(lensDist_.K1, lensDist_.K2);
                }

                // The automatic mode ends once run_ reaches 2, after three frames; the loop mode
                // continues.
                if (run_ >= num_runs_distortionCorrectionStage_ && state_ != State.DistortionCorrectionLoop)
                {
                    ActivateDoneState();
                }

                run_++;
            }
            else if (state_ == State.Done)
            {
                // Done runs only the resizer, lens correction and visualizer.
                foreach (FrameProcessor frameProcessor in doneStage_)
                {
                    if (frameProcessor.Enabled)
                    {
                        frameProcessor.ProcessFrame(ref image, overlay);
                    }
                }
            }
        }

        /// <summary>
        /// Gives an English label for each state; these labels are not passed through tr. Unknown
        /// values give "???".
        /// </summary>
        internal String stateToString(State s)
        {
            switch (s)
            {
                case CalibrationStageController.State.Calibration:
                    return "Automatic calibration";
                case CalibrationStageController.State.DistortionCorrection:
                    return "Automatic lens correction";
                case CalibrationStageController.State.Done:
                    return "Done";
                case CalibrationStageController.State.FullLoop:
                    return "Manual calibration";
                case CalibrationStageController.State.LineDetectionLoop:
                    return "Line detection";
                case CalibrationStageController.State.DistortionCorrectionLoop:
                    return "Lens correction debug mode";
            }
            return "???";
        }

        /// <summary>
        /// Returns to idle. It hands the current matrices to the visualizer and parameter control,
        /// restores the saved line length and lens auto-scale mode, hides the mask and area, and
        /// stops vanishing-point updates. Then it fires StateChanged and re-applies top view.
        /// </summary>
        void ActivateDoneState()
        {
            calibVis_.Initialize(K_, R_);
            paramCtrl_.SetParameter(K_, R_, CameraHeight, calibration_.IgnoreLensCenter);

            // Grayscale output only makes sense with a result, and is kept off while the rectified
            // image is shown.
            lensDist_.OutputGrayScale = IsDone && !calibVis_.ShowRectifiedImage;

            vpFinder_.BuildCluster = false;
            lineGrouping_.Enabled = true;
            lineGrouping_.EnableDraw = true;
            lensDist_.TransformPixels = true;
            lensDist_.AutoScaleType = lensMode_;
            mask_.ShowMask = false;
            parametizer_.ShowSensibleArea = false;
            parametizer_.MinLineLength = lineLength_;
            vpFinder_.UpdateVanishingPoints = false;

            state_ = State.Done;
            if (StateChanged != null)
            {
                StateChanged(state_);
            }

            // Runs after state_ is Done, so SetTopView's orientation change recomputes R_ from K_.
            if (IsTopView())
            {
                SetTopView(true);
            }
        }

        /// <summary>
        /// Builds on the full-loop setup and then overrides parts of it. The parameter display is
        /// cleared and only the processors' own overlays stay visible, since line colour is
        /// transparent and grouping is not drawn.
        /// </summary>
        void ActivateCalibrationState()
        {
            lineGrouping_.Reset();
            SetLineSensitivity(lineSensitivity_);
            // This sets state_ to FullLoop and raises StateChanged before state_ is changed to
            // Calibration below.
            ActivateLoopStage(false);

            paramCtrl_.SetParameter(null, null, 0, false);

            parametizer_.MinLineLength = lineLength_;
            lineGrouping_.EnableDraw = false;
            lensDist_.OutputGrayScale = false;
            lensDist_.AutoScaleType = lensMode_;

            parametizer_.LineColor = Color.Transparent;

            vpFinder_.Reset();
            state_ = State.Calibration;
            if (StateChanged != null)
            {
                StateChanged(state_);
            }
        }

        /// <summary>
        /// Configures the processors for plumb-line estimation. Grouping and vanishing-point
        /// updates stop, pixels are not remapped, lines are white, and the search range starts at
        /// 0.4. loop chooses manual, endless mode.
        /// </summary>
        void ActivateDistortionCorrectionStage(bool loop)
        {
            lineGrouping_.Enabled = false;
            vpFinder_.UpdateVanishingPoints = false;

            plumbLineCorrection_.OptimizationRange = 0.4;

            plumbLineCorrection_.ManualMode = loop;

            lineGrouping_.EnableDraw = false;
            // The current minimum line length is saved first, because it is raised to one more
            // than the detector window; ActivateDoneState restores the saved value.
            lineLength_ = parametizer_.MinLineLength;
            parametizer_.MinLineLength = (lineDetector_.WindowSize + 1);
            parametizer_.LineColor = Color.White;
            mask_.ShowMask = false;

            lensDist_.OutputGrayScale = false;
            lensDist_.AutoScaleType = lensMode_;
            // Pixels are left unmapped while distortion is estimated.
            lensDist_.TransformPixels = false;
            state_ = loop ? State.DistortionCorrectionLoop : State.DistortionCorrection;

            if (StateChanged != null)
            {
                StateChanged(state_);
            }
        }

        /// <summary>
        /// Sets up FullLoop or LineDetectionLoop. Both clear grouping and stored vanishing points;
        /// the line-detector-only variant disables the calibration steps and shows the mask, the
        /// sensible area and orange lines.
        /// </summary>
        void ActivateLoopStage(bool onlyLineDetector)
        {
            calibration_.Enabled = !onlyLineDetector;
            vpFinder_.BuildCluster = !onlyLineDetector;

            lensDist_.OutputGrayScale = false;
            lensDist_.TransformPixels = true;

            lineGrouping_.Enabled = true;
            lineGrouping_.Reset();
            lineGrouping_.DrawFullLines = true;
            vpFinder_.UpdateVanishingPoints = true;
            vpFinder_.ClearVanishingPoints();

            vpFinder_.Enabled = !onlyLineDetector;
            // Overrides the Enabled = true set above, so grouping is off in line-detection-only
            // mode.
            lineGrouping_.Enabled = !onlyLineDetector;
            parametizer_.LineColor = onlyLineDetector ? Color.DarkOrange : Color.Transparent;
            mask_.ShowMask = onlyLineDetector;
            parametizer_.ShowSensibleArea = onlyLineDetector;
            parametizer_.MinLineLength = lineLength_;

            state_ = onlyLineDetector ? State.LineDetectionLoop : State.FullLoop;

            if (StateChanged != null)
            {
                StateChanged(state_);
            }
        }

     

        /// <summary>
        /// XML-serializable snapshot of a finished calibration: matrices as jagged arrays, lens
        /// coefficients, sensitivity, mask, user lines, sensible area, vanishing points, scale and
        /// aspect. Nested classes mirror internal types so XmlSerializer can write them.
        /// </summary>
        [Serializable]
        public class DumpData
        {
            /// <summary>
            /// Plain property bag for a vanishing point's covariance data.
            /// </summary>
            [Serializable]
            public class Covariance
            {
                private double mx_;
                public double MedianX
                {
                    get { return mx_; }
                    set { mx_ = value; }
                }
                private double my_;
                public double MedianY
                {
                    get { return my_; }
                    set { my_ = value; }
                }
                private double varx_;
                public double VarianceX
                {
                    get { return varx_; }
                    set { varx_ = value; }
                }
                private double vary_;
                public double VarianceY
                {
                    get { return vary_; }
                    set { vary_ = value; }
                }
                private double cov_;
                public double Covar
                {
                    get { return cov_; }
                    set { cov_ = value; }
                }
            }

            /// <summary>
            /// Serializable form of VanishingPointFinder.VanishingPoint; FromVP and ToVP convert in
            /// both directions.
            /// </summary>
            [Serializable]
            public class VanishingPoint
            {

                private Covariance covar_;
                public Covariance Covariance
                {
                    get { return covar_; }
                    set { covar_ = value; }
                }
                private bool infinity_;
                public bool Inifitiy
                {
                    get { return infinity_; }
                    set { infinity_ = value; }
                }
                private double inliers_;
                public double Inliers
                {
                    get { return inliers_; }
                    set { inliers_ = value; }
                }

                /// <summary>
                /// Copies the median, variances and covariance, the infinity flag and the inlier
                /// count into a new serializable object.
                /// </summary>
                internal static VanishingPoint FromVP(VanishingPointFinder.VanishingPoint p)
                {
                    VanishingPoint vp = new VanishingPoint();
                    vp.covar_ = new Covariance();
                    vp.covar_.MedianX = p.covariance_.MedianX;
                    vp.covar_.MedianY = p.covariance_.MedianY;
                    vp.covar_.VarianceX = p.covariance_.VarianceX;
                    vp.covar_.VarianceY = p.covariance_.VarianceY;
                    vp.covar_.Covar = p.covariance_.Covariance;

                    vp.infinity_ = p.isInfinite_;
                    vp.Inliers = p.nInliers_;
                    return vp;

                }

                /// <summary>
                /// Rebuilds a covariance matrix from the five stored values and creates a vanishing
                /// point from it.
                /// </summary>
                internal VanishingPointFinder.VanishingPoint ToVP()
                {
                    CovarianceMatrix c = new CovarianceMatrix();
                    c.Init(covar_.MedianX, covar_.MedianY, covar_.VarianceX, covar_.VarianceY, covar_.Covar);
                    return new VanishingPointFinder.VanishingPoint(c, inliers_, infinity_);
                }
            }

            /// <summary>
            /// Serializable line given by its start and end points.
            /// </summary>
            [Serializable]
            public class Line
            {
                private PointD start_;
                public PointD Start
                {
                    get { return start_; }
                    set { start_ = value; }
                }
                private PointD end_;
                public PointD End
                {
                    get { return end_; }
                    set { end_ = value; }
                }

                /// <summary>
                /// Stores the line's a and b points as Start and End.
                /// </summary>
                public static Line FromLine(Ixdalin.SelfCalibration.Line line)
                {
                    Line l = new Line();
                    l.start_ = line.a;
                    l.end_ = line.b;

                    return l;
                }

                public Ixdalin.SelfCalibration.Line ToLine()
                {
                    return new Ixdalin.SelfCalibration.Line(start_, end_);
                }
            }

            string revision_;
            public string Revision
            {
                get { return revision_; }
                set { revision_ = value; }
            }

            /// <summary>
            /// Jagged arrays hold the GeneralMatrix contents, since XmlSerializer cannot write the
            /// matrix type itself.
            /// </summary>
            double[][] k_;
            public double[][] InnerOrientation
            {
                get { return k_; }
                set { k_ = value; }
            }

            double[][] r_;
            public double[][] OuterOrientation
            {
                get { return r_; }
                set { r_ = value; }
            }

            double k1_;
            public double K1
            {
                get { return k1_; }
                set { k1_ = value; }
            }
            double k2_;
            public double K2
            {
                get { return k2_; }
                set { k2_ = value; }
            }

            List<VanishingPoint> vanishingPoints_;
            public List<VanishingPoint> VanishingPoints
            {
                get { return vanishingPoints_; }
                set { vanishingPoints_ = value; }
            }

            /// <summary>
            /// Converts the stored list back into finder vanishing points; returns null when none
            /// were stored.
            /// </summary>
            internal List<VanishingPointFinder.VanishingPoint> GetVanishingPoints()
            {
                if (vanishingPoints_ != null)
                {
                    List<VanishingPointFinder.VanishingPoint> v = new List<SelfCalibration.ImageProcessing.VanishingPointFinder.VanishingPoint>();
                    foreach (VanishingPoint p in vanishingPoints_)
                    {
                        v.Add(p.ToVP());
                    }
                    return v;
                }
                return null;
            }

            /// <summary>
            /// A null argument leaves any earlier list unchanged.
            /// </summary>
            internal void SetVanishingPoints(List<VanishingPointFinder.VanishingPoint> value)
            {
                if (value != null)
                {
                    vanishingPoints_ = new List<VanishingPoint>();
                    foreach (VanishingPointFinder.VanishingPoint p in value)
                    {
                        vanishingPoints_.Add(VanishingPoint.FromVP(p));
                    }
                }
            }

            double lineSensitivity_;
            public double LineSensitivity
            {
                get { return lineSensitivity_; }
                set { lineSensitivity_ = value; }
            }

            ImageProcessing.Mask mask_;
            public ImageProcessing.Mask Mask
            {
                get { return mask_; }
                set { mask_ = value; }
            }

            List<Line> lines_;
            public List<Line> UserLines
            {
                get { return lines_; }
                set { lines_ = value; }
            }

            /// <summary>
            /// Converts back to application lines, or returns null when no lines were stored.
            /// </summary>
            public List<SelfCalibration.Line> GetUserLines()
            {
                if (lines_ != null)
                {
                    List<SelfCalibration.Line> l = new List<SelfCalibration.Line>();
                    foreach (Line p in lines_)
                    {
                        l.Add(p.ToLine());
                    }
                    return l;
                }
                return null;
            }

            /// <summary>
            /// A null argument leaves the stored lines as they are.
            /// </summary>
            public void SetUserLines(List<Ixdalin.SelfCalibration.Line> value)
            {
                if (value != null)
                {
                    lines_ = new List<DumpData.Line>();
                    foreach (SelfCalibration.Line p in value)
                    {
                        lines_.Add(Line.FromLine(p));
                    }
                }

            }

            Rectangle sensibleArea_;
            public Rectangle SensibleArea
            {
                get { return sensibleArea_; }
                set { sensibleArea_ = value; }
            }

            double referenceHeight_;
            public double ReferenceHeight { get { return referenceHeight_; } set { referenceHeight_ = value; } }

            double scaleFactor_;
            public double ScaleFactor { get { return scaleFactor_; } set { scaleFactor_ = value; } }

            Point imageAspect_;
            public Point ImageAspectRatio { get { return imageAspect_; } set { imageAspect_ = value; } }

        }

        /// <summary>
        /// Saves a snapshot only in Done with both matrices present. It writes a screenshot, the
        /// frame and the XML calibration into a new folder and returns false otherwise.
        /// </summary>
        public bool DumpCalibration(Bitmap image, Bitmap screenshot)
        {
            if (state_ != State.Done || K_ == null || R_ == null)
            {
                return false;
            }

            // The folder sits under a "dumps" directory next to the executable and is named after
            // the current local time to the second, so two dumps in the same second share a
            // folder.
            String path = Path.GetDirectoryName(Application.ExecutablePath) + "\\dumps\\";
            path += System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            screenshot.Save(path + "\\screenshot.bmp");
            image.Save(path + "\\image.bmp");

            // Serializing DumpData requires every nested type to have public read-write
            // properties, which is why the nested classes use that form.
            XmlSerializer x = new XmlSerializer(typeof(DumpData));

            DumpData d = new DumpData();
            d.Revision = "stand-alone preview version 1.0";
            d.ImageAspectRatio = sizer_.OutputImageAspectRatio;
            // The array contents of the matrices are stored.
            d.InnerOrientation = K_.Array;
            d.K1 = lensDist_.K1;
            d.K2 = lensDist_.K2;
            d.LineSensitivity = lineSensitivity_;
            d.Mask = mask_.GetMask();
            d.OuterOrientation = R_.Array;
            d.ReferenceHeight = referenceHeight_;
            d.ScaleFactor = scaleFactor_;
            d.SensibleArea = parametizer_.SensibleArea;
            d.SetUserLines(parametizer_.GetUserLines());
            d.SetVanishingPoints(vpFinder_.VanishingPoints);

            // File.CreateText overwrites an existing dump file of the same name.
            using (StreamWriter s = File.CreateText(path + "\\calibration.dump"))
            {
                x.Serialize(s, d);
            }

            return true;
        }

        /// <summary>
        /// Restores a calibration.dump from the folder and switches to Done. Any exception during
        /// reading or applying is caught and gives false, and so does a file that is not a
        /// DumpData.
        /// </summary>
        public bool LoadDump(String folder)
        {
            try
            {
                Object u;
                using (StreamReader streamReader = File.OpenText(folder + "\\calibration.dump"))
                {
                    XmlSerializer x = new XmlSerializer(typeof(DumpData));
                    u = x.Deserialize(streamReader);
                }
                DumpData data = u as DumpData;

                if (data != null)
                {
                    // An empty aspect, such as (0, 0), disables the sizer, matching
                    // SetImageAspectRatio.
                    sizer_.Enabled = !data.ImageAspectRatio.IsEmpty;
                    sizer_.OutputImageAspectRatio = data.ImageAspectRatio;
                    K_ = new GeneralMatrix(data.InnerOrientation);
                    lensDist_.K1 = data.K1;
                    lensDist_.K2 = data.K2;
                    lineSensitivity_ = (float)data.LineSensitivity;
                    mask_.SetMask(data.Mask);
                    R_ = new GeneralMatrix(data.OuterOrientation);
                    // SetScale runs before the events below, so ScaleFactorChanged reports the
                    // loaded values.
                    SetScale((float)data.ReferenceHeight, (float)data.ScaleFactor);
                    parametizer_.SensibleArea = data.SensibleArea;
                    parametizer_.SetUserLines(data.GetUserLines());
                    vpFinder_.VanishingPoints = data.GetVanishingPoints();

                    if (LensDistortionChanged != null)
                    {
                        LensDistortionChanged(lensDist_.K1, lensDist_.K2);
                    }
                    if (LineSensitivityChanged != null)
                    {
                        LineSensitivityChanged(lineSensitivity_);
                    }
                    if (ScaleFactorChanged != null)
                    {
                        ScaleFactorChanged(referenceHeight_, scaleFactor_);
                    }

                    // Called last, so the visualizer and parameter control pick up the loaded K_
                    // and R_.
                    ActivateDoneState();

                    return true;
                }
            }
            catch (Exception)
            {

            }

            // Reached when deserialization fails or yields no DumpData.
            return false;
        }
    }
}
