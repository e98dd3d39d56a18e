/*
 * Outcome of reading a configuration file, carried in ReadResult.
 */
namespace Ixdalin.Utilities.EncryptedConfiguration
{
    public enum ConfigurationState
    {
        Corrupted,
        Missing,
        Ok
    }
}
