/*
 * Returns true when the bound value is below the parameter; equal values give false.
 */
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public class IsValueLessThanParameter : DoubleComparisonConverterBase
    {
        protected override bool Compare(double value, double comparand)
        {
            return value < comparand;
        }
    }
}
