namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface for starup log provider.
    /// </summary>
    public interface IStartupLogProvider
    {
        /// <summary>
        /// Gets the content of the startup log.
        /// </summary>
        string Content { get; }
    }
}
