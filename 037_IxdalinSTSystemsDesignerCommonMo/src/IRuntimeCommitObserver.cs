/*
 * Declares a callback that receives an IRuntimeTransaction when notified that the runtime changed.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IRuntimeCommitObserver
    {
        void RuntimeChanged(IRuntimeTransaction transaction);
    }
}
