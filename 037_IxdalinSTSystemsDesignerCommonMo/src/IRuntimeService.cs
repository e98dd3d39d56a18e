namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A service that takes part in the runtime (subscribes to its changes); all of them are
    /// created when the runtime starts.
    /// </summary>
    public interface IRuntimeService
    {
    }
}
