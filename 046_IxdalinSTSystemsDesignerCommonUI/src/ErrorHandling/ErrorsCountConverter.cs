/*
 * Counts the entries in a bound list that carry a given error type and returns the number as a
 * string; converting back is not supported.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.ErrorHandling
{
    internal class ErrorsCountConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, not an exception, results when fewer than two values arrive or either value
            // has the wrong type.
            if (values == null || values.Length < 2 || !(values[0] is IEnumerable<ErrorEntryViewModel>) || !(values[1] is ErrorTypes))
            {
                return null;
            }
            var entries = values[0] as IEnumerable<ErrorEntryViewModel>;
            var errorType = (ErrorTypes)values[1];
            // Bitwise test: an entry counts only if its Type contains every flag of errorType, so
            // a zero errorType matches all entries.
            return entries.Count(i => (i.ErrorEntry.Type & errorType) == errorType).ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
