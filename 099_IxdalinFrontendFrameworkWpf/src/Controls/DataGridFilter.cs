/*
 * Provides a text filter control that lives inside a DataGrid column header and narrows the grid's
 * rows to those whose column property contains the entered text. On Loaded it locates its header
 * and grid. Each change of CurrentFilter then rewrites one entry in a per-grid filter collection
 * keyed by the column's FilterMemberPath. The grid's Items.Filter is rebuilt to require every
 * stored entry to match, so filters from several columns combine. Template buttons toggle
 * PopupOpen and clear the filter.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Ixdalin.Frontend.Framework.Wpf.Behaviors;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    public class DataGridFilter : Control
    {
        public static readonly DependencyProperty CurrentFilterProperty = DependencyProperty.Register("CurrentFilter", typeof(string),
                                                                                                      typeof(DataGridFilter),
                                                                                                      new PropertyMetadata(null, OnCurrentFilterChanged));

        public static readonly DependencyProperty PopupOpenProperty = DependencyProperty.Register("PopupOpen", typeof(bool), typeof(DataGridFilter), new PropertyMetadata(false));

        const string FilterButtonName = "PART_FilterButton";
        const string ResetFilterButtonName = "ResetFilterButton";

        /// <summary>
        /// Stays null until Loaded runs; until then, changes to CurrentFilter are stored but not
        /// applied to the grid.
        /// </summary>
        private DataGrid dataGrid;

        static DataGridFilter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridFilter), new FrameworkPropertyMetadata(typeof(DataGridFilter)));
        }

        public string CurrentFilter
        {
            get { return (string) GetValue(CurrentFilterProperty); }
            set { SetValue(CurrentFilterProperty, value); }
        }

        public bool PopupOpen
        {
            get { return (bool) GetValue(PopupOpenProperty); }
            set { SetValue(PopupOpenProperty, value); }
        }

        public DataGridFilter()
        {
            Loaded += (sender, args) =>
                      {
                          DataGridColumnHeader columnHeader = UiUtils.FindParent<DataGridColumnHeader>(this);
                          if (columnHeader == null)
                          {
                              // Placement is a hard requirement, because the column and its
                              // FilterMemberPath are reached only through this header.
                              throw new InvalidOperationException("Control should be placed only inside DataGridColumnHeader.");
                          }

                          dataGrid = UiUtils.FindParent<DataGrid>(columnHeader);

                          // A filter set before the grid was known is applied now.
                          if (!string.IsNullOrEmpty(CurrentFilter))
                          {
                              // The change callback skips changes made while dataGrid was null, so
                              // a filter set earlier is replayed here with a null old value.
                              OnCurrentFilterChanged(this, new DependencyPropertyChangedEventArgs(CurrentFilterProperty, null, CurrentFilter));
                          }
                      };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both buttons are looked up by exact name in the template; a missing or non-Button
            // part leaves that action unwired.
            if (Template.FindName(FilterButtonName, this) is Button filterButton)
            {
                filterButton.Click += OnFilterButtonClick;
            }

            if (Template.FindName(ResetFilterButtonName, this) is Button resetFilterButton)
            {
                resetFilterButton.Click += OnResetFilterButtonClick;
            }
        }

        private void OnResetFilterButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting null goes through OnCurrentFilterChanged, which removes this column's entry
            // from the grid's filters.
            CurrentFilter = null;
        }

        private void OnFilterButtonClick(object sender, RoutedEventArgs e)
        {
            PopupOpen = !PopupOpen;
        }

        private static void OnCurrentFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DataGridFilter dataGridFilter && dataGridFilter.dataGrid != null)
            {
                DataGridColumn column =
                    UiUtils.FindParent<DataGridColumnHeader>(dataGridFilter)?.Column;
                // Once the control is loaded, a column without a member path throws whenever a
                // filter is set or cleared.
                string memberPath = DataGridExtensions.GetFilterMemberPath(column) ??
                                    throw new InvalidOperationException("Please specify DataGridExtensions.FilterMemberPath for corresponding column.");
                string newFilter = e.NewValue as string;
                var filters = DataGridExtensions.GetFiltersCollection(dataGridFilter.dataGrid);

                if (!string.IsNullOrEmpty(newFilter))
                {
                    if (filters != null)
                    {
                        // Assigning by key replaces any earlier predicate for the same member
                        // path, so each column holds at most one.
                        filters[memberPath] =  o =>
                                               {
                                                   // The property is found by reflection on the item's
                                                   // runtime type and compared as text, and a missing
                                                   // property or null value rejects the row. Contains
                                                   // is case-sensitive: with the filter "ab", "Cabin"
                                                   // matches but "CABIN" does not.
                                                   var value = o.GetType().GetProperty(memberPath)?.GetValue(o)?.ToString();
                                                   if (value == null)
                                                   {
                                                       return false;
                                                   }

                                                   return value.Contains(newFilter);
                                               };
                    }
                }
                else
                {
                    filters?.Remove(memberPath);
                }

                // An item must pass every stored predicate; with no entries, or no collection, the
                // grid filter is removed so every row shows.
                dataGridFilter.dataGrid.Items.Filter = filters?.Any() == true
                                                           ? item => filters.Values.All(filter => filter(item))
                                                           : null;
            }
        }
    }
}
