/*
 * Converts a PimItem's value to a requested type, optionally with a format provider and a fallback
 * value.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public interface IPimItemValueConverter
    {
        T Convert<T>(PimItem item);

        T Convert<T>(PimItem item, IFormatProvider formatProvider);

        T Convert<T>(PimItem item, IFormatProvider formatProvider, T fallback);
    }
}
