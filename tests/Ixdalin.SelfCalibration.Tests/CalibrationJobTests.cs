using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Ixdalin.SelfCalibration.ImageProcessing;
using Xunit;

namespace Ixdalin.SelfCalibration.Tests
{
    /// <summary>
    /// The calibration wizard's jobs through CalibrationStageController, joined as the control
    /// joins it (CreateSideBar connects the processors).
    /// </summary>
    public class CalibrationJobTests
    {
        private static CalibrationStageController NewController()
        {
            CalibrationStageController controller = new CalibrationStageController();
            controller.CreateSideBar();
            return controller;
        }

        private static Bitmap RunFrames(CalibrationStageController controller, Func<Bitmap> frame, int maxFrames)
        {
            Bitmap canvas = new Bitmap(Scene.Width, Scene.Height, PixelFormat.Format32bppArgb);
            for (int i = 0; i < maxFrames && controller.CurrentState != CalibrationStageController.State.Done; i++)
            {
                Bitmap image = frame();
                using (Graphics overlay = Graphics.FromImage(canvas))
                {
                    overlay.Clear(Color.Transparent);
                    controller.ProcessImage(ref image, overlay);
                }
                image.Dispose();
            }
            return canvas;
        }

        [Fact]
        public void SelfCalibrationEstimatesCameraOfSyntheticScene()
        {
            CalibrationStageController controller = NewController();
            controller.RunSelfCalibration(0, 0);
            RunFrames(controller, () => Scene.Render(600, 30, 25), 12).Dispose();

            Assert.Equal(CalibrationStageController.State.Done, controller.CurrentState);
            Assert.True(controller.IsDone);
            CalibrationData data = controller.Calibration;
            Assert.InRange(data.InnerOrientation.Array[0][0], 540, 660);
            Assert.InRange(data.InnerOrientation.Array[1][1], 540, 660);
            // The tilt of the optical axis against the ground: 25 degrees in the scene.
            double[][] r = data.OuterOrientation.Array;
            double tilt = Math.Asin(Math.Abs(r[1][2])) * 180 / Math.PI;
            Assert.InRange(tilt, 20, 30);
        }

        [Fact]
        public void MaskOverTheWholeImageLeavesNoLinesToCalibrate()
        {
            CalibrationStageController controller = NewController();
            controller.RunSelfCalibration(0, 0);
            ImageMask mask = (ImageMask)typeof(CalibrationStageController)
                .GetField("mask_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller);
            Mask all = new Mask();
            all.Regions.Add(new Rectangle(0, 0, Scene.Width, Scene.Height));
            mask.SetMask(all);

            RunFrames(controller, () => Scene.Render(600, 30, 25), 12).Dispose();

            Assert.False(controller.IsDone);
        }

        [Fact]
        public void PlumbLineFitEstimatesBarrelDistortionOfAWall()
        {
            CalibrationStageController straight = NewController();
            straight.RunDistortionCorrection(0, 0);
            RunFrames(straight, () => Scene.Wall(), 6).Dispose();

            CalibrationStageController barrel = NewController();
            barrel.RunDistortionCorrection(0, 0);
            using (Bitmap scene = Scene.Wall())
            {
                RunFrames(barrel, () => Distortion.Barrel(scene, 0.15), 6).Dispose();
            }

            Assert.Equal(CalibrationStageController.State.Done, barrel.CurrentState);
            Assert.InRange(straight.K1, 0, 0.02);
            Assert.InRange(barrel.K1, 0.1, 0.2);
        }

        [Fact]
        public void RectifiedTopViewIsDrawnAfterCalibration()
        {
            CalibrationStageController controller = NewController();
            controller.RunSelfCalibration(0, 0);
            RunFrames(controller, () => Scene.Render(600, 30, 25), 12).Dispose();
            Assert.True(controller.IsDone);

            controller.ShowRectifiedImage(true);
            Bitmap image = Scene.Render(600, 30, 25);
            using (Bitmap canvas = new Bitmap(Scene.Width, Scene.Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics overlay = Graphics.FromImage(canvas))
                {
                    overlay.Clear(Color.Transparent);
                    controller.ProcessImage(ref image, overlay);
                }
                // The thumbnail sits at (10, 10) with a white frame; the scene's black lines show in it.
                int side = canvas.Height * 10 / 25;
                bool frame = canvas.GetPixel(9, 9).A == 255;
                int dark = 0;
                for (int y = 12; y < 8 + side; y += 2)
                    for (int x = 12; x < 8 + side; x += 2)
                        if (canvas.GetPixel(x, y).A == 255 && canvas.GetPixel(x, y).GetBrightness() < 0.4f) dark++;
                Assert.True(frame);
                Assert.True(dark > 0);
            }
            image.Dispose();
        }

        [Fact]
        public void GroundDistancesKeepTheSceneProportions()
        {
            CalibrationStageController controller = NewController();
            controller.RunSelfCalibration(0, 0);
            RunFrames(controller, () => Scene.Render(600, 30, 25), 12).Dispose();
            CalibrationData data = controller.Calibration;

            // Two ground points 8 units apart, seen by a camera 6 units above the ground; pixels
            // relative to the centre of the processed (aspect-corrected) frame.
            double sy = (double)controller.ImageHeight / Scene.Height;
            PointF a = Scene.ImagePoint(600, 30, 25, -4, 0, 0), b = Scene.ImagePoint(600, 30, 25, 4, 0, 0);
            DotNetMatrix.GeneralMatrix pa, pb;
            Assert.True(CalibrationUtil.ScreenToGroundPlane(data.InnerOrientation, data.OuterOrientation, a.X - Scene.Width / 2f, (float)((a.Y - Scene.Height / 2f) * sy), 0, out pa));
            Assert.True(CalibrationUtil.ScreenToGroundPlane(data.InnerOrientation, data.OuterOrientation, b.X - Scene.Width / 2f, (float)((b.Y - Scene.Height / 2f) * sy), 0, out pb));
            double dx = pa.Array[0][0] - pb.Array[0][0], dz = pa.Array[2][0] - pb.Array[2][0];
            double height = CalibrationUtil.GetCameraHeight(data.InnerOrientation, data.OuterOrientation);

            Assert.InRange(Math.Sqrt(dx * dx + dz * dz) / height, 8.0 / 6 * 0.9, 8.0 / 6 * 1.1);
        }

        [Fact]
        public void ResizingTheReferenceBoxRescalesTheCameraHeight()
        {
            CalibrationStageController controller = NewController();
            controller.RunSelfCalibration(0, 0);
            RunFrames(controller, () => Scene.Render(600, 30, 25), 12).Dispose();
            float before = controller.CameraHeight;
            float reference = 0;
            controller.ScaleFactorChanged += (height, scale) => reference = height;

            // VerifyTool: the wheel over the video grows the box by 10 %.
            Ixdalin.Controls.Canvas.TransformedMouseEventArgs wheel = new Ixdalin.Controls.Canvas.TransformedMouseEventArgs(new PointF(300, 300)) { MouseButton = 3, Wheel = 0.1f };
            Assert.True(controller.HandleMouseEvent(wheel, FrameProcessor.ToolStates.VerifyTool));

            Assert.True(wheel.Consumed);
            Assert.Equal(0.44f, reference, 3);
            Assert.Equal(before / 1.1f, controller.CameraHeight, 3);
        }

        [Fact]
        public void CalibrationSnapshotRestoresTheCamera()
        {
            CalibrationStageController controller = NewController();
            controller.RunSelfCalibration(0, 0);
            RunFrames(controller, () => Scene.Render(600, 30, 25), 12).Dispose();
            CalibrationData data = controller.Calibration;

            CalibrationStageController restored = NewController();
            restored.Calibration = data;

            Assert.True(restored.IsDone);
            Assert.Equal(data.InnerOrientation.Array[0][0], restored.InnerOrientation.Array[0][0], 6);
            Assert.Equal(data.Elevation, restored.CameraHeight, 3);
        }
    }
}
