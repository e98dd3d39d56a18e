/*
 * Maps a boolean condition to a WPF Visibility using a direction read from a converter parameter,
 * so visibility converters can show on true or on false and choose Collapsed or Hidden for the
 * hidden state.
 */
using System;
using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    internal static class InvertableConverter
    {
        internal static InvertableConverterDirection GetDirection(object parameter)
        {
            // A null or non-string parameter leaves Normal; a string is parsed ignoring case, so
            // "invertedhide" gives InvertedHide.
            var direction = InvertableConverterDirection.Normal;
            if (parameter != null && parameter is string)
            {
                Enum.TryParse(parameter as string, true, out direction);
            }

            return direction;
        }

        internal static Visibility GetVisibilityFromCondition(bool conditionFulfilled, InvertableConverterDirection direction)
        {
            Visibility returnValue;
            // Collapsed frees the element's layout space while Hidden keeps it; for example, false
            // with NormalHide gives Hidden. Values outside the four cases give Collapsed.
            switch (direction)
            {
                case InvertableConverterDirection.Normal:
                    returnValue = conditionFulfilled ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case InvertableConverterDirection.NormalHide:
                    returnValue = conditionFulfilled ? Visibility.Visible : Visibility.Hidden;
                    break;
                case InvertableConverterDirection.Inverted:
                    returnValue = conditionFulfilled ? Visibility.Collapsed : Visibility.Visible;
                    break;
                case InvertableConverterDirection.InvertedHide:
                    returnValue = conditionFulfilled ? Visibility.Hidden : Visibility.Visible;
                    break;
                default:
                    returnValue = Visibility.Collapsed;
                    break;
            }

            return returnValue;
        }
    }
}
