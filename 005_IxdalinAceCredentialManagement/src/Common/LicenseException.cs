/*
 * Exception type carrying a licensing message, with constructors for a message, a message with
 * inner exception, and none.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    public class LicenseException : Exception
    {
        public LicenseException(string message)
            : base(message)
        { }

        public LicenseException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public LicenseException()
        { }
    }
}
