/*
 * Attached properties that make a DataGrid build its columns from a set of property descriptors.
 * Setting ColumnsSource or IsReadOnly on a grid clears all of its columns and rebuilds them. Each
 * non-null descriptor becomes a template column whose header is the descriptor itself. Its cell
 * template is looked up as a resource by key, taking the read-only key or the list key according
 * to IsReadOnly. SelectionChangedCommand is registered with no change callback, so it is only
 * stored and read here.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class DataGridExtension : DependencyObject
    {
        /// <summary>
        /// Any new value, null included, rebuilds the columns of the DataGrid it is attached to.
        /// </summary>
        public static readonly DependencyProperty ColumnsSourceProperty =
            DependencyProperty.RegisterAttached("ColumnsSource",
                typeof(IEnumerable<PropertyDescriptor>), typeof(DataGridExtension),
                new PropertyMetadata(null, OnColumnsSourcePropertyChanged));

        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.RegisterAttached("SelectionChangedCommand",
                typeof(ICommand), typeof(DataGridExtension));

        /// <summary>
        /// The default is false, so list templates are used until the flag is set.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.RegisterAttached("IsReadOnly",
                typeof(bool), typeof(DataGridExtension),
                new PropertyMetadata(false, OnIsReadOnlyPropertyChanged));

        public static void SetColumnsSource(DependencyObject s, IEnumerable<PropertyDescriptor> value)
        {
            s?.SetValue(ColumnsSourceProperty, value);
        }

        public static IEnumerable<PropertyDescriptor> GetColumnsSource(DependencyObject s)
        {
            return (IEnumerable<PropertyDescriptor>)s?.GetValue(ColumnsSourceProperty);
        }

        public static void SetSelectionChangedCommand(DependencyObject s, ICommand value)
        {
            s?.SetValue(SelectionChangedCommandProperty, value);
        }

        public static ICommand GetSelectionChangedCommand(DependencyObject s)
        {
            return (ICommand)s?.GetValue(SelectionChangedCommandProperty);
        }

        public static void SetIsReadOnly(DependencyObject s, bool value)
        {
            s?.SetValue(IsReadOnlyProperty, value);
        }

        public static bool GetIsReadOnly(DependencyObject s)
        {
            return (bool)s?.GetValue(IsReadOnlyProperty);
        }

        private static void OnColumnsSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RecreateColumns(sender as DataGrid);
        }

        private static void OnIsReadOnlyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RecreateColumns(sender as DataGrid);
        }

        /// <summary>
        /// The grid is cleared first, so columns from an earlier source never remain. Both
        /// properties are read again on each call, so changing either one gives the same columns
        /// whatever the order of the two changes.
        /// </summary>
        private static void RecreateColumns(DataGrid self)
        {
            self.Columns.Clear();
            var itemSource = GetColumnsSource(self);
            bool isReadOnly = GetIsReadOnly(self);

            if (itemSource != null)
            {
                foreach (PropertyDescriptor propertyDesciptor in itemSource)
                {
                    // Null entries are skipped, so the grid can have fewer columns than the source
                    // has items.
                    if (propertyDesciptor == null)
                    {
                        continue;
                    }

                    // For example, with IsReadOnly true the column uses the ReadOnlyTemplate key
                    // of the descriptor's definition.
                    var templateName = isReadOnly ? propertyDesciptor.Definition.TemplateDefinition.ReadOnlyTemplate
                                                 : propertyDesciptor.Definition.TemplateDefinition.ListTemplate;

                    DataGridTemplateColumn dataVariationColumn = new DataGridTemplateColumn();

                    // The header is the descriptor object rather than a string, so a header
                    // template can bind to its members.
                    dataVariationColumn.Header = propertyDesciptor;
                    dataVariationColumn.CellTemplate = FindTemplate(self, templateName);

                    self.Columns.Add(dataVariationColumn);
                }
            }
        }

        /// <summary>
        /// FindResource searches this element, its ancestors and the application resources, and
        /// throws if the key is not found; a resource that is not a DataTemplate gives null.
        /// </summary>
        private static DataTemplate FindTemplate(FrameworkElement s, string templateName)
        {
            return s.FindResource(templateName) as DataTemplate;
        }
    }
}
