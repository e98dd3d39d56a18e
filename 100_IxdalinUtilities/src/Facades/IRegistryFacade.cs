/*
 * Opens local-machine registry subkeys, read-only or writable, as IRegistryKey.
 */
namespace Ixdalin.Utilities.Facades
{
    public interface IRegistryFacade
    {
        IRegistryKey LocalMachineOpenSubKey(string subKey);

        IRegistryKey LocalMachineOpenSubKey(string subKey, bool isWritable);
    }
}
