using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Bits used in the parameter Action values for the following outputs:
    /// NetworkConfigurationPrimary
    /// NetworkConfigurationSecondary
    /// </summary>
    [Serializable]
    [Flags]
    public enum NetworkConfigurationActionBits : byte
    {
        /// <summary>
        /// These are flags. Combine them with bitwise OR. UseIpAddress | UseGateway gives 0x05. All
        /// seven bits used come to 0x7F, which leaves the top bit free.
        /// </summary>
        None = 0x00,
        UseIpAddress = 0x01,
        UseNetmask = 0x02,
        UseGateway = 0x04,
        UseLabel = 0x08,
        /// <summary>
        /// When this bit is set, the panel is cold started after the command.
        /// </summary>
        ColdStartPanelAfterCommand = 0x10,
        UsePrefferedDNSServer = 0x20,
        UseAlternateDNSServer = 0x40
    }
}
