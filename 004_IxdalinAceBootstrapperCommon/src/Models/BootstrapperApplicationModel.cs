namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// Base of the bootstrapper model: the phases the engine goes through, in order.
    /// </summary>
    public abstract class BootstrapperApplicationModel
    {
        public enum Phase
        {
            Initializing,
            Detect,
            Plan,
            Apply,
            Done
        }

        public Phase CurrentPhase { get; protected set; }
    }
}
