namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Base class for <see cref="IConfigurationProvider"/> 
    /// </summary>
    public interface IConfigurationProvider
    {
        /// <summary>
        /// Returns the value from the configuration key
        /// </summary>
        /// <param name="key">Configuration key</param>
        /// <returns>Retrieves configuration value</returns>
        string Get(string key);
    }
}
