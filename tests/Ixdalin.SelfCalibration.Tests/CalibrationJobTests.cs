using System.Drawing;
using Ixdalin.SelfCalibration.ImageProcessing;
using Xunit;
using Xunit.Abstractions;

namespace Ixdalin.SelfCalibration.Tests
{
    public class CalibrationJobTests
    {
        private readonly ITestOutputHelper output_;

        public CalibrationJobTests(ITestOutputHelper output)
        {
            output_ = output;
        }

        [Fact]
        public void SelfCalibrationEstimatesFocalLengthOfSyntheticScene()
        {
            CalibrationStageController controller = new CalibrationStageController();
            controller.CreateSideBar();
            controller.RunSelfCalibration(0, 0);
            for (int frame = 0; frame < 12 && controller.CurrentState != CalibrationStageController.State.Done; frame++)
            {
                Bitmap image = Scene.Render(600, 30, 25);
                using (Bitmap canvas = new Bitmap(Scene.Width, Scene.Height))
                using (Graphics overlay = Graphics.FromImage(canvas))
                {
                    controller.ProcessImage(ref image, overlay);
                }
                image.Dispose();
            }

            Assert.Equal(CalibrationStageController.State.Done, controller.CurrentState);
            Assert.True(controller.IsDone);
            CalibrationData data = controller.Calibration;
            output_.WriteLine("f = " + data.InnerOrientation.Array[0][0] + ", " + data.InnerOrientation.Array[1][1]);
            Assert.InRange(data.InnerOrientation.Array[0][0], 450, 750);
        }
    }
}
