using System;
using System.Runtime.Serialization;
using System.Security;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Allows the serialization of a <see cref="TimeZoneInfo"/> object by wrapping it.
    /// </summary>
    [Serializable]
    public class SerializableTimeZone : ISerializable
    {
        /// <summary>
        /// The same key must be used for writing and reading, or deserialization throws because the
        /// entry is missing.
        /// </summary>
        private const string TimeZoneSerializationKey = "timeZone";

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableTimeZone" /> class.
        /// </summary>
        /// <param name="timeZoneInfo">The time zone info.</param>
        public SerializableTimeZone(TimeZoneInfo timeZoneInfo)
        {
            TimeZone = timeZoneInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableTimeZone" /> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="info"/> is <c>null</c>.</exception>
        protected SerializableTimeZone(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // The time zone travels as its serialized string form, so the rules are rebuilt from
            // that string rather than looked up on the receiving machine.
            TimeZone = TimeZoneInfo.FromSerializedString(info.GetString(TimeZoneSerializationKey));
        }

        /// <summary>Gets the time zone.</summary>
        public TimeZoneInfo TimeZone { get; private set;}

        /// <summary>
        /// Called when populating the serialization info.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="info"/> is <c>null</c>.</exception>
        [SecurityCritical]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // Throws NullReferenceException when the wrapper was built with a null time zone.
            info.AddValue(TimeZoneSerializationKey, TimeZone.ToSerializedString());
        }
    }
}
