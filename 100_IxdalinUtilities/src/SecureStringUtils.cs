using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Util class for handling of objects of type SecureString.
    /// </summary>
    public static class SecureStringUtils
    {
        /// <summary>
        /// Extension method for .NET objects of type <cref="SecureString"/>.
        /// Converts the content of a <cref="SecureString"/> instance to a <cref="String"/>.
        /// </summary>
        public static string SecureStringToString(this SecureString value)
        {
            // Null maps to null rather than throwing, mirroring StringToSecureString.
            if (value == null)
            {
                return null;
            }

            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                // The unmanaged copy is zeroed and freed in finally even if the string conversion
                // throws.
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                // Runs with IntPtr.Zero when the allocation itself failed.
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        /// <summary>
        /// Static method which converts a .NET <cref="String"/> instance to a <cref="SecureString"/> instance.
        /// </summary>
        public static SecureString StringToSecureString(string value)
        {
            if (value == null)
            {
                return null;
            }

            // The returned SecureString is not made read-only, so callers may still append to it.
            var s = new SecureString();
            foreach (var c in value)
            {
                s.AppendChar(c);
            }

            return s;
        }
    }
}
