/*
 * Registry key operations: typed and untyped value access, listing value names, deleting values,
 * and creating, opening, checking and deleting subkeys. Disposing releases the key.
 */
using System;

namespace Ixdalin.Utilities
{
    public interface IRegistryKey : IDisposable
    {
        object GetValue(string name);

        T GetValue<T>(string name);

        T GetValue<T>(string name, T defaultValue);

        string[] GetValueNames();

        void DeleteValue(string name);

        void SetValue<T>(string name, T value);

        IRegistryKey CreateSubKey(string subkey);

        void DeleteSubKey(string subKey);

        bool ContainsSubKey(string subKey);

        IRegistryKey OpenSubKey(string subKey);

        IRegistryKey OpenSubKey(string subKey, bool writable);
    }
}
