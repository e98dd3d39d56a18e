namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Provides user specific configuration APIs
    /// </summary>
    public interface IUserPreferences : IConfigurationProvider
    {
        /// <summary>
        /// Sets the value to the key
        /// </summary>
        /// <param name="key">key to locate the value</param>
        /// <param name="value">value to be set</param>
        void Set(string key, string value);

        /// <summary>
        /// Clears the user's preferences
        /// </summary>
        void ClearAll();

    }
}
