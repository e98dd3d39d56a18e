/*
 * Returns a node's image, icon or title from the info provider that its runtime context supplies,
 * chosen by the converter parameter; a value that is not a Node gives null. Conversion runs one
 * way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    public class ProductInfoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var node = value as Node;
            var cast = (string)parameter;
            if (node == null)
            {
                return null;
            }

            var productStringParameter = parameter as string;
            if (productStringParameter != null)
            {
                var infoService = node.RuntimeContext.InfoService;
                // "Photo" selects the image and "Icon" the icon, compared case-sensitively; any
                // other string, for example "Title", gives the title. A null parameter returns
                // null.
                if (productStringParameter == "Photo")
                {
                    return infoService.GetInfoProvider(node).GetImage(node);
                }
                else if (productStringParameter == "Icon")
                {
                    return infoService.GetInfoProvider(node).GetIcon(node);
                }
                else
                {
                    return infoService.GetInfoProvider(node).GetTitle(node);
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
