/*
 * Defines an exception type that carries a message and optionally an inner exception, with the
 * three usual constructor forms passing straight to Exception.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    public class AceSdkException : Exception
    {
        public AceSdkException(string message) : base(message)
        {
        }

        public AceSdkException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public AceSdkException()
        {
        }
    }
}
