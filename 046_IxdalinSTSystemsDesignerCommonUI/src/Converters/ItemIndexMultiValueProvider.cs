using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// Multi-value converter over an item's position: values[0] is the item, values[1] the
    /// ItemsControl or list holding it (further values only make the binding refresh). Derived
    /// classes turn the index and the count into the result.
    /// </summary>
    public abstract class ItemIndexMultiValueProvider : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2)
            {
                return DependencyProperty.UnsetValue;
            }

            IList items = values[1] is ItemsControl itemsControl ? itemsControl.Items : values[1] as IList;
            if (items == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var index = items.IndexOf(values[0]);
            return index < 0 ? DependencyProperty.UnsetValue : GetResultValue(index, items.Count);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        protected abstract object GetResultValue(int index, int count);
    }
}
