namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Implemented by WCF proxies that keep a client cache which can be emptied when calls keep
    /// failing.
    /// </summary>
    public interface IProxyWithCache
    {
        /// <summary>
        /// Empties the client cache. For use in case the wcf client fails increasingly often. Does not abort an ongoing operation.
        /// </summary>
        /// <param name="endpointNotFound">True if the endpoint configuration was not loaded because the endpoint name could not be found, otherwise false.</param>
        /// <returns>True if the cache contained entries and was reset, otherwise false.</returns>
        bool RefreshCache(out bool endpointNotFound);
    }
}
