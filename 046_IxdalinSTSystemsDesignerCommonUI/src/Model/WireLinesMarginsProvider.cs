/*
 * Computes margins and widths for a set of lines that sit beside the items of a list, returning
 * Thickness and size tuples. values[0] must be an ItemsControl, values[1] the current item and
 * values[2] to values[4] a parseable row height, column width and initial shift; an optional bool
 * in values[5] selects one wire when true and two when false. The parameter selects the output:
 * NextLines gives a list of tuples for every item after the current one, CurrentLine a single
 * tuple for the current item, and any other value null. Row height and column width are split
 * evenly into per-wire steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class WireLinesMarginsProvider : IMultiValueConverter
    {
        private const string NextLinesParam = "NextLines";
        private const string CurrentLineParam = "CurrentLine";

        public int WiresCount { get; set; } = 1;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || AreValuesInvalid(values, out var wiresRowHeight, out var wiresColumnWidth, out var initShift))
                return null;

            // WiresCount is stored on the converter, so a later call without values[5] reuses the
            // last choice rather than the default of 1.
            if (values.Length > 5 && values[5] is bool)
                WiresCount = (bool) values[5] ? 1 : 2;

            object resultParameter = null;

            var itemsControl = (values[0] as ItemsControl).Items;
            // An item that is not found gives -1, and NextLines then covers every item.
            var currentColumnIndex = itemsControl.IndexOf(values[1]);
            var count = itemsControl.Count;

            var inRowShift = GetInRowShift(wiresRowHeight, count);
            var inColumnShift = GetInColumnShift(wiresColumnWidth, count);

            if (parameter is string strParameter && strParameter == NextLinesParam)
            {
                //Next columns lines tops and widths for rows with higher height 
                var tuples = new List<Tuple<Thickness, double>>();
                for (var i = currentColumnIndex + 1; i < count; i++)
                {
                    // With two wires each following item also gets a top line at 2i row steps,
                    // whose width shrinks as i grows. Example: count 3, i 1, row step 12, column
                    // step 10, initial shift 5 give a top of 24 and a width of 35.
                    if (WiresCount > 1)
                    {
                        //Top line
                        var topMargin = new Thickness(0, Math.Round((i * 2) * inRowShift), 0, 0);
                        var topWidth = Math.Round(initShift + (2 * (count - i) - 1) * inColumnShift);
                        tuples.Add(new Tuple<Thickness, double>(topMargin, topWidth));
                    }

                    //Bottom line
                    var bottomMargin = GetBottomConnectorMargin(i, inRowShift);
                    var bottomWidth = GetBottomConnectorWidth(count - i - 1, inColumnShift, initShift);
                    tuples.Add(new Tuple<Thickness, double>(bottomMargin, bottomWidth));
                }

                resultParameter = tuples;
            }

            if (parameter is string currentLineParam && currentLineParam == CurrentLineParam)
            {
                if (currentColumnIndex == 0)
                {
                    // The first item gets a bottom tuple one pixel wider, while other items get a
                    // three-part tuple of margin, height and width, so a binding has to accept
                    // both shapes.
                    resultParameter = new Tuple<Thickness, double>(
                        GetBottomConnectorMargin(currentColumnIndex, inRowShift),
                        GetBottomConnectorWidth(count - currentColumnIndex - 1, inColumnShift, initShift) + 1);
                }
                else
                {
                    // Example: initial shift 5, two wires, count 3, index 1, column step 10,
                    // column width 41 give a left of 24, a width of 22 and a height of 12.
                    var left = initShift + WiresCount * (count - currentColumnIndex - 1) * inColumnShift - 1;
                    var topMargin = new Thickness(Math.Round(left), 0, 0, 0);
                    var width = Math.Round(initShift + wiresColumnWidth - left);
                    var height = Math.Round(width - inColumnShift);
                    resultParameter = new Tuple<Thickness, double, double>(topMargin, height, width);                   
                }
            }

            return resultParameter;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        private bool AreValuesInvalid(object[] values, out double wiresRowHeight, out double wiresColumnWidth, out double initShift)
        {
            wiresColumnWidth = 0;
            wiresRowHeight = 0;
            initShift = 0;

            return values == null || values.Length < 5 ||
                   !(values[0] is ItemsControl) ||
                   !Double.TryParse(values[2].ToString(), out wiresRowHeight) ||
                   !Double.TryParse(values[3].ToString(), out wiresColumnWidth) ||
                   !Double.TryParse(values[4].ToString(), out initShift);
        }

        private double GetInRowShift(double size, int count)
        {
            // A single wire slot has nothing to spread across, so a zero shift avoids dividing by
            // zero.
            if (WiresCount * count - 1 == 0)
                return 0;

            // Example: row height 61, three items and two wires give 60 / 5 = 12.
            return (size - 1) / (WiresCount * count - 1);
        }

        private double GetInColumnShift(double size, int count)
        {
            if (count <= 1)
                return 0;

            // Example: column width 41, three items and two wires give 40 / 4 = 10; one item or
            // none gives 0.
            return (size - 1) / (WiresCount * (count - 1));
        }

        private Thickness GetBottomConnectorMargin(int index, double inRowShift)
        {
            // Math.Round defaults to banker's rounding, so values ending in .5 go to the even
            // neighbour.
            var top = Math.Round((WiresCount * (index + 1) - 1) * inRowShift);
            return new Thickness(0, top, 0, 0);
        }

        private double GetBottomConnectorWidth(int indexFromTheEnd, double inColumnShift, double initShift)
        {
            return Math.Round(initShift + WiresCount * indexFromTheEnd * inColumnShift);
        }
    }
}
