using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Facade for a RegistryKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class RegistryKeyFacade : IRegistryKey
    {
        internal static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(RegistryKeyFacade));

        private readonly RegistryKey registryKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistryKeyFacade"/> class.
        /// </summary>
        /// <param name="registryKey">The key.</param>
        public RegistryKeyFacade(RegistryKey registryKey)
        {
            // A null key is accepted; every read then returns null.
            this.registryKey = registryKey;
        }

        /// <summary>
        /// Gets the value for the specified property name.
        /// </summary>
        /// <param name="name">Property name to read from the registry.</param>
        /// <returns>The value of the property otherwise null.</returns>
        public object GetValue(string name)
        {
            try
            {
                // A null key yields null through the null-conditional, so a missing key reads the
                // same as a missing value.
                return this.registryKey?.GetValue(name);
            }
            catch (System.Exception exception) when (!ExceptionHandler.IsCritical(exception))
            {
                logger.Error(
                    $"Exception while reading the value {name}  the registry key '{this.registryKey?.Name}': {exception.Message}");
                // Callers cannot tell a failed read from an absent value; both return null.
                return null;
            }
        }
    }
}
