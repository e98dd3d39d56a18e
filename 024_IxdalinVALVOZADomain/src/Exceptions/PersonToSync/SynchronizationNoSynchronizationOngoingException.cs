/*
 * A sealed exception that adds no members beyond System.Exception, so callers can catch it by type
 * while its message and inner exception come from the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync
{
    /// <summary>
    /// Serializable together with the private SerializationInfo constructor lets an instance be
    /// restored after serialization, and coverage tools skip the class.
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public sealed class SynchronizationNoSynchronizationOngoingException : Exception
    {
        public SynchronizationNoSynchronizationOngoingException()
        {
        }

        public SynchronizationNoSynchronizationOngoingException(string message)
            : base(message)
        {
        }

        public SynchronizationNoSynchronizationOngoingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        private SynchronizationNoSynchronizationOngoingException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
