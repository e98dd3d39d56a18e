/*
 * A list of EffectDefinitions, usually filled in XAML, that works as a one-way value converter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    public class ViewAreaEffectConverter : List<EffectDefinition>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Keys are matched with object.Equals, so the value "Fade" picks the entry keyed
            // "Fade". An unknown value falls back to the first IsDefault entry, and without one
            // the result is null.
            var definition = this.FirstOrDefault(x => Equals(x.Key, value)) ?? this.FirstOrDefault(x => x.IsDefault);
            return definition?.Value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
