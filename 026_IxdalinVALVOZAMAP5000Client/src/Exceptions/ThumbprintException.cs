/*
 * Exception that can carry the Guid of the device it concerns, alongside the usual message and
 * inner exception.
 */
using System;

namespace Ixdalin.VALVOZA.MAP5000.Client.Exceptions
{
    public sealed class ThumbprintException : Exception
    {
        public Guid DeviceId { get; }

        public ThumbprintException() { }

        public ThumbprintException(string message) : base(message) { }

        public ThumbprintException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Chains to the message-only constructor before recording the device; the other
        /// constructors leave DeviceId unset.
        /// </summary>
        public ThumbprintException(string message, Guid deviceId) : this(message)
        {
            DeviceId = deviceId;
        }
    }
}
