/*
 * Supplies the conversions Bond calls for aliased fields of payload schemas in this namespace:
 * DateTimeOffset to and from long, and Guid to and from string. Each overload forwards to
 * BondTypeConverter.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;

    using Ixdalin.MessageBroker.Contracts.BondTypes;

    /// <summary>
    /// Converts aliased Bond types of the payload schemas.
    /// </summary>
    internal static class BondTypeAliasConverter
    {
        /// <summary>
        /// The second argument only picks the overload by its target type.
        /// </summary>
        public static long Convert(DateTimeOffset value, long unused)
        {
            return BondTypeConverter.Convert(value, unused);
        }

        public static DateTimeOffset Convert(long value, DateTimeOffset unused)
        {
            return BondTypeConverter.Convert(value, unused);
        }

        public static Guid Convert(string value, Guid unused)
        {
            return BondTypeConverter.Convert(value, unused);
        }

        public static string Convert(Guid value, string unused)
        {
            return BondTypeConverter.Convert(value, unused);
        }
    }
}
