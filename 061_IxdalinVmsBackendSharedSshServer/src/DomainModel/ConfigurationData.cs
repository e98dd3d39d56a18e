using System;
using Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;

namespace Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;

public class ConfigurationData
{
    /// <summary>
    /// The version number of the configuration. The version number for config files for versions before introducing versioning is 1.
    /// For config files without version information the version number will be defaulted to zero when deserializing the json.
    /// When introducing a higher version number it needs to be ensured that that version is understandable by prior SSH versions. Only in that case handling the version number and configSource can be ignored.
    /// </summary>
    public int ConfigVersionNumber { get; set; }

    /// <summary>
    /// Guid.Empty marks a configuration that has not been activated.
    /// </summary>
    public Guid ConfigActivationId { get; set; } = Guid.Empty;

    /// <summary>
    /// DateTime.MinValue stands for no timestamp; values are treated as UTC by name.
    /// </summary>
    public DateTime ConfigTimeStampUtc { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Defaults to an empty array so callers can enumerate without null checks when the JSON omits
    /// the list.
    /// </summary>
    public NetworkDevice[] NetworkDevices { get; set; } = Array.Empty<NetworkDevice>();

    /// <summary>
    /// Returns a new instance on every access, so changes to one result never leak into another.
    /// </summary>
    public static ConfigurationData Empty => new();
} 
