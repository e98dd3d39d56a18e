/*
 * Caps a DataGrid column at the attached MaxWidthToFit width once the grid has laid it out, and
 * otherwise lets the column size itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class DataGridColumnMaxWidthToFitBehaviour
    {
        // Using a DependencyProperty as the backing store for MaxWidthToFit.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MaxWidthToFitProperty =
            DependencyProperty.RegisterAttached("MaxWidthToFit", typeof(int), typeof(DataGridColumnMaxWidthToFitBehaviour),
            new PropertyMetadata(0, OnMaxWidthToFitChanged));

        private static void OnMaxWidthToFitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DataGridColumn dataGridColumn)
            {
                // Deferred to Loaded priority so that ActualWidth reflects the measured content
                // when it is compared.
                dataGridColumn.Dispatcher.BeginInvoke(
                    DispatcherPriority.Loaded,
                    (Action)(() =>
                    {
                        var maxWidth = (int)e.NewValue;
                        // With a maximum of 200, a column measured at 350 is fixed to 200, while
                        // one measured at 120 becomes Auto.
                        dataGridColumn.Width = (dataGridColumn.ActualWidth > maxWidth)
                            ? new DataGridLength(maxWidth)
                            : DataGridLength.Auto;
                    }));
            }
        }

        public static void SetMaxWidthToFit(DependencyObject obj, object value)
        {
            obj?.SetValue(MaxWidthToFitProperty, value);
        }

        public static int GetMaxWidthToFit(DependencyObject obj)
        {
            // Returns the default of 0 for a null object.
            return (int)(obj?.GetValue(MaxWidthToFitProperty) ?? 0);
        }
    }
}
