namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Hands a committed transaction to every commit observer, in order.
    /// </summary>
    public interface IRuntimeCommitController
    {
        void RuntimeChanged(IRuntimeTransaction transaction);
    }
}
