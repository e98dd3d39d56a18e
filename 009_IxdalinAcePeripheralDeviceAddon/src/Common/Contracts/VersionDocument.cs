/*
 * Holds two version strings, Version and ApiVersion, set only at initialization.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

public class VersionDocument
{
    public string Version { get; init; }

    public string ApiVersion { get; init; }
}
