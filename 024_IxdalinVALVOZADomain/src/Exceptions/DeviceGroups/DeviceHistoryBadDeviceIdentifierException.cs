/*
 * A sealed exception type with no state of its own; every public constructor just forwards an
 * optional message and inner exception to System.Exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceHistory
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public sealed class DeviceHistoryBadDeviceIdentifierException : Exception
    {
        public DeviceHistoryBadDeviceIdentifierException()
        {
        }

        public DeviceHistoryBadDeviceIdentifierException(string message)
            : base(message)
        {
        }

        public DeviceHistoryBadDeviceIdentifierException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Private is enough because the class is sealed; the serialization runtime finds this
        /// constructor by its signature when rebuilding an instance.
        /// </summary>
        private DeviceHistoryBadDeviceIdentifierException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
