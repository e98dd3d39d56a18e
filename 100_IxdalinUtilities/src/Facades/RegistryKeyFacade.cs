/*
 * Wraps a Microsoft.Win32.RegistryKey so that most failures become log entries and fallback
 * results (null, an empty array or a default value) instead of exceptions. Exceptions that
 * ExceptionHandler.IsCritical reports as critical still propagate. Typed reads pick an expected
 * CLR type from the stored value kind and return the caller's default unless T matches that type
 * exactly. SetValue picks the value kind from T. Integers round-trip through two pairings, int
 * with QWORD and uint with DWORD, and ToMappedType bridges the types the registry actually
 * returns. Subkey facades from OpenSubKey and CreateSubKey hold their own keys and need their own
 * Dispose.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using log4net;
using Microsoft.Win32;

namespace Ixdalin.Utilities.Facades
{
    [ExcludeFromCodeCoverage]
    public sealed class RegistryKeyFacade : IRegistryKey, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RegistryKeyFacade));

        private readonly RegistryKey registryKey;

        public RegistryKeyFacade(RegistryKey registryKey)
        {
            this.registryKey = registryKey ?? throw new ArgumentNullException("registryKey");
        }

        public object GetValue(string name)
        {
            try
            {
                // Returns the raw boxed value. A name that does not exist gives null from the
                // registry itself.
                return registryKey.GetValue(name);
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to access registry key. RegistryKey {this}: {e.Message}");
                return null;
            }
        }

        public T GetValue<T>(string name)
        {
            // The fallback is default(T): 0 for numbers, null for reference types.
            return GetValue(name, default(T));
        }

        public T GetValue<T>(string name, T defaultValue)
        {
            // GetValueKind runs outside any try block. Its exceptions, such as the one for a value
            // name that does not exist, reach the caller instead of producing defaultValue.
            var registryValueKind = registryKey.GetValueKind(name);
            switch (registryValueKind)
            {
                case RegistryValueKind.String:
                case RegistryValueKind.ExpandString:
                    return GetTypedValue<T>(name, typeof(string), defaultValue);
                case RegistryValueKind.Binary:
                    return GetTypedValue<T>(name, typeof(byte[]), defaultValue);
                case RegistryValueKind.DWord:
                    // The registry returns DWORD data as int. Asking for uint lets ToMappedType
                    // reinterpret the bits, so a stored -1 comes back as 4294967295.
                    return GetTypedValue<T>(name, typeof(uint), defaultValue);
                case RegistryValueKind.MultiString:
                    return GetTypedValue<T>(name, typeof(string[]), defaultValue);
                case RegistryValueKind.QWord:
                    // QWORD data arrives as long. Any T other than long expects int, so
                    // GetValue<int> of a stored 5 gives 5, and GetValue<string> gives the default.
                    return GetTypedValue<T>(name, typeof(T) == typeof(long) ? typeof(long) : typeof(int), defaultValue);
                case RegistryValueKind.Unknown:
                    // Only T of object can read values of unknown kind.
                    return GetTypedValue<T>(name, typeof(object), defaultValue);
                case RegistryValueKind.None:
                    return GetTypedValue<T>(name, typeof(string), defaultValue);
            }

            // Kinds without a case here return defaultValue without reading the data.
            return defaultValue;
        }

        public string[] GetValueNames()
        {
            try
            {
                return registryKey.GetValueNames();
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to access registry key. RegistryKey {this}: {e.Message}");
                // Returns an empty array rather than null on failure, so callers can enumerate the
                // result directly.
                return new string[0];
            }
        }

        public void DeleteValue(string name)
        {
            try
            {
                registryKey.DeleteValue(name);
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to delete registry value. RegistryKey {this}. Name: {name}, Error: {e.Message}");
            }
        }

        public IRegistryKey CreateSubKey(string subkey)
        {
            try
            {
                return new RegistryKeyFacade(registryKey.CreateSubKey(subkey));
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to create registry subkey. RegistryKey {this}. KeyPath: {subkey}, Error: {e.Message}");
                return null;
            }
        }

        public void SetValue<T>(string name, T value)
        {
            try
            {
                // int is stored as QWORD so that GetValue<int> reads it back through the QWord
                // case. A DWORD would be matched against uint, and GetValue<int> would then return
                // the default.
                if (typeof(T) == typeof(int))
                {
                    registryKey.SetValue(name, value, RegistryValueKind.QWord);
                }
                else if (typeof(T) == typeof(uint))
                {
                    // uint maps to DWORD, which matches the DWord case that reads uint.
                    registryKey.SetValue(name, value, RegistryValueKind.DWord);
                }
                else if (typeof(T) == typeof(string))
                {
                    registryKey.SetValue(name, value, RegistryValueKind.String);
                }
                else if (typeof(T) == typeof(string[]))
                {
                    registryKey.SetValue(name, value, RegistryValueKind.MultiString);
                }
                else if (typeof(T) == typeof(byte[]))
                {
                    registryKey.SetValue(name, value, RegistryValueKind.Binary);
                }
                else
                {
                    // Any other T, such as long or bool, gets the String kind. Reading it back as
                    // that same T then yields the default, because String values match only T of
                    // string.
                    registryKey.SetValue(name, value, RegistryValueKind.String);
                }
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to set value of registry key. RegistryKey {this}. Name: {name}, Error: {e.Message}");
            }
        }

        public void DeleteSubKey(string subKey)
        {
            try
            {
                registryKey.DeleteSubKey(subKey);
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to delete sub key. RegistryKey {this}. SubKey: {subKey}. Error: {e.Message}");
            }
        }

        public bool ContainsSubKey(string subKey)
        {
            // Does an exact string match against this key's subkey names, which are listed afresh
            // on each call.
            var subKeyNames = GetSubKeyNames();
            return subKeyNames.Contains(subKey);
        }

        public IRegistryKey OpenSubKey(string subKey)
        {
            try
            {
                // Opened read-only. For a missing subkey the registry returns null, so the
                // constructor throws ArgumentNullException, which goes through the catch filter
                // below.
                return new RegistryKeyFacade(registryKey.OpenSubKey(subKey));
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to open sub key. RegistryKey {this}. SubKey: {subKey}. Error: {e.Message}");
                return null;
            }
        }

        public IRegistryKey OpenSubKey(string subKey, bool writable)
        {
            try
            {
                // Same as the read-only overload, with write access when writable is true.
                return new RegistryKeyFacade(registryKey.OpenSubKey(subKey, writable));
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to open sub key. RegistryKey {this}. SubKey: {subKey}. Error: {e.Message}");
                return null;
            }
        }

        private string[] GetSubKeyNames()
        {
            try
            {
                return registryKey.GetSubKeyNames();
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error($"Failed to get sub key names. RegistryKey {this}. Error: {e.Message}");
                return null;
            }
        }

        public void Dispose()
        {
            // Closes only this key. Subkey facades created from it stay open until they are
            // disposed themselves.
            registryKey.Dispose();
        }

        public override string ToString()
        {
            // Log messages identify the facade by this full key path.
            return registryKey.Name;
        }

        private T GetTypedValue<T>(string valueName, Type castToType, T defaultValue)
        {
            T result;
            // The value is read only on an exact type match. For example, GetValue<int> on a DWORD
            // value compares int with uint and returns defaultValue without reading.
            if (typeof(T) == castToType)
            {
                try
                {
                    // Uses the logging GetValue overload, so a failed read yields null before the
                    // cast.
                    return (T)ToMappedType(GetValue(valueName), castToType);
                }
                catch (Exception e) when (!ExceptionHandler.IsCritical(e))
                {
                    Logger.Error($"Failed to get value. RegistryKey {this}. ValueName: {valueName}. Error: {e.Message}");
                }
            }

            result = defaultValue;
            return result;
        }

        private static object ToMappedType(object value, Type castToType)
        {
            // The conversion is unchecked so that negative DWORD bit patterns map onto the upper
            // uint range instead of throwing.
            if (value is int dword && castToType == typeof(uint))
            {
                return unchecked((uint)dword);
            }

            if (value is long qword && castToType == typeof(int))
            {
                // Convert.ToInt32 is checked: a long outside the int range throws
                // OverflowException, which reaches the catch in GetTypedValue.
                return Convert.ToInt32(qword);
            }

            // Every other combination passes through unchanged and relies on the cast in
            // GetTypedValue.
            return value;
        }
    }
}
