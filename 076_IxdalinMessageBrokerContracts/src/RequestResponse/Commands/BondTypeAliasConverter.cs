/*
 * Supplies the DateTimeOffset-to-long conversions Bond calls for aliased fields of command schemas
 * in this namespace. Each overload forwards to BondTypeConverter.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Commands
{
    using System;

    using Ixdalin.MessageBroker.Contracts.BondTypes;

    /// <summary>
    ///     Converts aliased Bond types of the command schemas.
    /// </summary>
    internal static class BondTypeAliasConverter
    {
        public static long Convert(DateTimeOffset value, long unused)
        {
            return BondTypeConverter.Convert(value, unused);
        }

        /// <summary>
        /// Used when reading: turns the stored long back into a DateTimeOffset.
        /// </summary>
        public static DateTimeOffset Convert(long value, DateTimeOffset unused)
        {
            return BondTypeConverter.Convert(value, unused);
        }
    }
}
