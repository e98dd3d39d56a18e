/*
 * Reads a string by key with a fallback default, and saves a string under a key.
 */
namespace Ixdalin.Utilities
{
    public interface IRegistryAccessor
    {
        string Read(string key, string defaultValue);

        void Save(string key, string value);
    }
}
