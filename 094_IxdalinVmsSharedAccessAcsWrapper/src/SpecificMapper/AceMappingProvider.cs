using System.Linq;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.SpecificMapper
{
    /// <summary>
    ///     Implements an specific Mapping provider for the 'ACS' to map ACS objects to VMS objects and vice versa.
    /// </summary>
    internal class AceMappingProvider : DefaultAcsMappingProvider
    {
        /// <summary>
        ///     Determines whether video verification has to be prepared for the specified device.
        /// </summary>
        /// <param name="device">Specifies the device.</param>
        /// <returns>True if video verification shall be prepared.</returns>
        public override bool VideoVerificationEnabled(Device device)
        {
            // Matches only this exact capability string, compared in its case as written.
            if (device.Capabilities.Any(val => val == "DeviceCapabilitiesKeys.ManualAuthorization"))
            {
                return true;
            }
            return false;
        }
    }
}
