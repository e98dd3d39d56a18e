using Ixdalin.Vms.Shared.Subsystem.Contracts;
using System;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy
{
    /// <summary>
    ///     Implements 'Access' proxy (see interface <see cref="IProxySettings"/>).
    /// </summary>
    internal class AcsDefaultProxySettings : IProxySettings
    {
        /// <summary>
        /// With the default of 10 seconds, the connection check cycle waits 10 seconds between
        /// version requests.
        /// </summary>
        private static readonly TimeSpan DefaultCheckConnectionTimeout = TimeSpan.FromSeconds(10);

        public AcsDefaultProxySettings(IAcsProxyInternal acsProxyInternal)
        {
            AcsProxy = acsProxyInternal;
            // Callers may change CheckConnectionTimeout later; the check loop reads it again
            // before every wait.
            CheckConnectionTimeout = DefaultCheckConnectionTimeout;
        }

        /// <summary>
        ///     Gets the connection check timeout.
        /// </summary>
        public TimeSpan CheckConnectionTimeout { get; set; }

        /// <summary>
        ///     Gets the Acs Proxy.
        /// </summary>
        public IAcsProxyInternal AcsProxy { get; }
    }
}
