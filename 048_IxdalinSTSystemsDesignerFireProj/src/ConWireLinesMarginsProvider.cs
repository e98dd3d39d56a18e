using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Spaces connection lines across a panel, placing each one by its position in the
    /// ItemsControl's item list.
    /// </summary>
    public class ConWireLinesMarginsProvider : IMultiValueConverter
    {
        private const string NextLinesParam = "NextLines";
        private const string CurrentLineParam = "CurrentLine";

        /// <summary>
        /// Converts source values to a value for the binding target.
        /// </summary>
        /// <param name="values">The array of values that the source bindings in the MultiBinding produces.
        /// Any of the values in this array may be Binding.DoNothing, indicating that the source does not have a value available.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.If the method returns null, the valid null value is used.</returns>
        /// Controller - ItemsControl with lines list
        /// Control  DataContext - bound InterfaceConnection
        /// ControlWidth - target width of panel used to repesent interface
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Controller - ItemsControl with lines list; Control  DataContext - bound InterfaceConnection; ControlWidth - target width of panel used to represent interface
            if (values == null || values.Length != 3 || !(values[0] is ItemsControl) || !double.TryParse(values[2].ToString(), out double controlWidth))
            {
                // Returning null leaves the binding without a margin when the inputs are
                // incomplete or the width cannot be parsed.
                return null;
            }

            object result = null;
            var itemRows = (values[0] as ItemsControl).Items;
            int currentLineIndex = itemRows.IndexOf(values[1]);
            int itemsCount = itemRows.Count;
            // The width is split into equal steps between items, e.g. width 101 with 3 items gives
            // a step of 50.
            double lineMarginWidth = (itemsCount > 1) ? (controlWidth - 1) / (itemsCount - 1) : 0;
            string option = parameter as string;
            if (option == NextLinesParam)
            {
                List<Thickness> thicknesses = new List<Thickness>();
                for (int i = currentLineIndex + 1; i < itemsCount; i++)
                {
                    // Later items get smaller left margins; with 3 items and step 50, item 1 gets
                    // 50 and item 2 gets 0.
                    thicknesses.Add(new Thickness((itemsCount - 1 - i) * lineMarginWidth, 0, 0, 0));
                }

                result = thicknesses;
            }

            if (option == CurrentLineParam)
            {
                // A lone line gets a fixed 6-unit margin because its computed margin would be 0.
                result = (itemsCount == 1) ? new Thickness(6, 0, 0, 0) : new Thickness((itemsCount - 1 - currentLineIndex) * lineMarginWidth, 0, 0, 0);
            }

            return result;
        }

        /// <summary>
        /// This method is a bi-directional data value converter
        /// </summary>
        /// <param name="value">The bi-directional data value converter.</param>
        /// <param name="targetType">The targetType to use in the converter.</param>
        /// <param name="parameter">The parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Never returns; conversion back is not supported.</returns>
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter only works one way, so writing back through the binding throws.
            throw new System.InvalidOperationException();
        }
    }
}
