/*
 * Holds fixed names for the configuration file and its entropy extension, plus a JSON date-time
 * format string.
 */
namespace Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;

public class SshServerConfigConstants
{
    public const string ConfigFileName = "SshServerConfig.dat";
    public const string EntropyExtension = "entropy";
    public const string JsonDateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFFFK";
} 
