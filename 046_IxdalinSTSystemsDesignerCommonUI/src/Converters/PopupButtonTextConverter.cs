/*
 * Turns a PopupResults value into button text by looking up a resource whose key is the value's
 * name followed by "Button"; any other input gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Resources = Ixdalin.ST.SystemsDesigner.Common.UI.TextResources.Resources;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    public class PopupButtonTextConverter : IValueConverter
    {
        private const string ResourceKeySuffix = "Button";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is PopupResults popupResultValue)
            {
                var key = $"{popupResultValue}{ResourceKeySuffix}";
                // ResourceManager.GetString returns null when no resource has that key, so an
                // unmatched result shows no text.
                return Resources.ResourceManager.GetString(key);
            }
            else
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
