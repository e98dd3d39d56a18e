namespace Ixdalin.Ace.Core.Queries
{
    /// <summary>
    /// Abstraction for the connection string retrieval, since this is dependent on the operating system.
    /// </summary>
    public interface IConnectionStringProvider
    {
        /// <summary>
        /// Get the current connection string.
        /// </summary>
        string GetConnectionString();
    }
}
