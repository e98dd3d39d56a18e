using log4net;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using System;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.SpecificMapper
{
    /// <summary>
    ///     Control some proxy implementations specific settings that are not covered by interface <see cref="IProxySettings"/>.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public static class ApeProxySettingsExtender
    {
        /// <summary>
        ///     Sets the call timeout for the proxy.
        /// </summary>
        /// <param name="proxySettings">A proxy settings interface.</param>
        /// <param name="callTimeout">The server communication timeout setting.</param>
        public static void SetCallTimeout(this IProxySettings proxySettings, TimeSpan callTimeout)
        {
            // Settings of any other type are ignored, and nothing happens.
            var proxySettingsImpl = (proxySettings as AcsDefaultProxySettings);
            if (proxySettingsImpl != null)
            {
                IAcsProxyInternal acsProxy = proxySettingsImpl.AcsProxy;

                // Only logs the new value; callTimeout is not stored or applied anywhere.
                Logger.DebugFormat(
                    "Acs system '{0}' | Changing call timeout to {1}",
                    Utility.GetHost(acsProxy.NetworkAddress), callTimeout);
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(ApeProxySettingsExtender));
    }
}
