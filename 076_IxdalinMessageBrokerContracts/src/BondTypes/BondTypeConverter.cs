using System;
using Bond;

namespace Ixdalin.MessageBroker.Contracts.BondTypes
{
    /// <summary>
    /// Convert bond types, such as GUIDs and DateTimeOffsets to their
    /// equivalent .NET framework objects and vice-versa.
    /// </summary>
    internal static class BondTypeConverter
    {
        /// <summary>
        /// Handles conversion between C# DateTimeOffset and bond long values.
        /// Note that bond, by default, will not serialize Time Offsets, and
        /// so need to be converted as longs and back at this end.
        /// </summary>
        /// <param name="value">The date time given to be converted.</param>
        /// <param name="unused">An unused value as part of bond's conversion mechanism.</param>
        /// <returns>The ticks from the date time.</returns>
        public static long Convert(DateTimeOffset value, long unused)
        {
            // Convert any given date time to UTC for serialization.
            return value.ToUniversalTime().Ticks;
        }

        /// <summary>
        /// Handles conversion between C# DateTimeOffset and bond long values.
        /// Note that bond, by default, will not serialize Time Offsets, and
        /// so need to be converted as longs and back at this end.
        /// </summary>
        /// <param name="value">The ticks value to be converted.</param>
        /// <param name="unused">An unused value as part of bond's conversion mechanism.</param>
        /// <returns>The ticks converted to a C# DateTimeOffset.</returns>
        public static DateTimeOffset Convert(long value, DateTimeOffset unused)
        {
            // Convert to UTC date time offset on deserialization
            return new DateTimeOffset(value, TimeSpan.Zero);
        }

        /// <summary>
        /// Convert from bond guid to a real GUID.
        /// </summary>
        /// <param name="value">The string form of the guid.</param>
        /// <param name="unused">Unused value as part of bond's conversion mechanism.</param>
        /// <returns>The converted guid value.</returns>
        public static Guid Convert(string value, Guid unused)
        {
            // Any string Guid.TryParse rejects, null included, raises ArgumentException and stops
            // deserializing the message.
            if (!Guid.TryParse(value, out Guid guid))
            {
                // The bad value is put into the message, so it may appear in logs.
                throw new ArgumentException($"Invalid GUID sent. Received value was: {value}");
            }

            return guid;
        }

        /// <summary>
        /// Convert from C# guid to bond guid.
        /// </summary>
        /// <param name="value">The guid value to convert.</param>
        /// <param name="unused">Unused value as part of bond's conversion mechanism.</param>
        /// <returns>The string form of the guid value.</returns>
        public static string Convert(Guid value, string unused)
        {
            // Default "D" form, for example 00000000-0000-0000-0000-000000000000, which the parse
            // above accepts back.
            return value.ToString();
        }
    }
}
