/*
 * Reads a configuration from a path and reports its state.
 */
namespace Ixdalin.Utilities.EncryptedConfiguration
{
    internal interface IConfigurationReader<TConfiguration>
    {
        ReadResult Read(string path, out TConfiguration configuration);
    }
}
