/*
 * Lists the auto-scaling choices; None shares Off's value.
 */
namespace Ixdalin.SelfCalibration.ImageProcessing
{
    public enum AutoScaleMode
    {
        Off,
        None = Off,
        Optimal,
        Full
    }
}
