/*
 * Writes a default configuration to a path in encrypted form.
 */
namespace Ixdalin.Utilities.EncryptedConfiguration
{
    internal interface IDefaultConfigurationWriter
    {
        bool WriteEncrypted(string path);
    }
}
