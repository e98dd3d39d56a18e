/*
 * Returns true when the bound value exceeds the parameter; NaN on either side gives false.
 */
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public class IsValueGreaterThanParameter : DoubleComparisonConverterBase
    {
        protected override bool Compare(double value, double comparand)
        {
            return value > comparand;
        }
    }
}
