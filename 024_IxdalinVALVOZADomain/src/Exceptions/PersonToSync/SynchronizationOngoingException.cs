/*
 * A sealed exception with no extra data, told apart from others only by its type; its three public
 * constructors mirror those of System.Exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public sealed class SynchronizationOngoingException : Exception
    {
        public SynchronizationOngoingException()
        {
        }

        public SynchronizationOngoingException(string message)
            : base(message)
        {
        }

        public SynchronizationOngoingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Only the serialization infrastructure calls this, restoring the base state from the
        /// stored info; a sealed class needs no protected variant for subclasses.
        /// </summary>
        private SynchronizationOngoingException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
