/*
 * Wraps an AutoScaleMode value for display; ToString returns the mode's name after a fixed debug
 * label, and Mode reads it back.
 */
namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /* Miscelaneous things */
    public class AutoScaleModeItem
    {
        private AutoScaleMode mode_;
        public AutoScaleMode Mode {
            get { return mode_; }
        }
        public AutoScaleModeItem(AutoScaleMode m)
        {
            mode_ = m;
        }

        public override string ToString()
        {
            return "[DEBUG] Distortion scaling: " + mode_.ToString();
        }
    }
}
