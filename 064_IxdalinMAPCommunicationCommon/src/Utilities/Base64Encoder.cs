using System;

namespace Ixdalin.Utilities.Cryptography
{
    /// <summary>
    /// Database record ids (DRUIDs): the 16 bytes of a Guid as Base64 text, the form the panel's
    /// user database stores and the RPC commands carry.
    /// </summary>
    public static class Base64Encoder
    {
        public static string ConvertGuidToBase64(Guid value)
        {
            return System.Convert.ToBase64String(value.ToByteArray());
        }

        /// <summary>
        /// A missing id (null or empty text, as in a record not yet read) is Guid.Empty.
        /// </summary>
        public static Guid ConvertBase64ToGuid(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return Guid.Empty;
            }
            return new Guid(System.Convert.FromBase64String(value));
        }
    }
}
