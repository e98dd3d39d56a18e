/*
 * A null converter for bool with two shared ready-made instances. NullToFalse gives false for null
 * and true for anything else, and NullToTrue gives the reverse.
 */
using Ixdalin.Frontend.Framework.Wpf.Converters;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public class NullToBooleanConverter : NullConverter<bool>
    {
        public static readonly NullConverter<bool> NullToFalse = new NullToBooleanConverter(false, true);

        public static readonly NullConverter<bool> NullToTrue = new NullToBooleanConverter(true, false);

        public NullToBooleanConverter(bool nullValue, bool nonNullValue)
            : base(nullValue, nonNullValue)
        {
        }
    }
}
