/*
 * Exception type that carries only a message and adds no fields.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    public class SyncException : Exception
    {
        public SyncException(string message) : base(message)
        {
        }
    }
}
