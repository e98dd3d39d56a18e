/*
 * Implements a filter drop-down: a button opens a popup whose Apply button closes it and runs
 * ApplyCommand, and every close of the popup, including the one done by Apply, runs CancelCommand.
 * Selected filters appear as chips in an items control. Deleting a chip or clicking the reset-all
 * button edits SelectedFilters directly when it is an IList, then runs DeleteCommand or
 * ResetCommand. SelectedFiltersCount is recomputed when the items control's containers change. A
 * flag shared by the popup's Closed handler and the button's Click handler stops a click on the
 * button from reopening a popup that the same press just closed.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    [TemplatePart(Name = FilterButtonName, Type = typeof (Button))]
    [TemplatePart(Name = FilterPopupName, Type = typeof (Popup))]
    [TemplatePart(Name = ApplyButtonName, Type = typeof (Button))]
    [TemplatePart(Name = SelectedFilterItemsControlName, Type = typeof (ItemsControl))]
    public class FilterControl : ContentControl
    {
        public static readonly DependencyProperty SelectedFiltersProperty = DependencyProperty.Register(
            "SelectedFilters",
            typeof (IEnumerable),
            typeof (FilterControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty FilterTemplateProperty = DependencyProperty.Register(
            "FilterTemplate",
            typeof (DataTemplate),
            typeof (FilterControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ApplyCommandProperty = DependencyProperty.Register(
            "ApplyCommand",
            typeof (ICommand),
            typeof (FilterControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register(
            "CancelCommand",
            typeof(ICommand),
            typeof(FilterControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.Register(
            "DeleteCommand",
            typeof(ICommand),
            typeof(FilterControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ResetCommandProperty = DependencyProperty.Register(
            "ResetCommand",
            typeof(ICommand),
            typeof(FilterControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty FilterButtonIconStyleProperty = DependencyProperty.Register(
            "FilterButtonIconStyle",
            typeof(Style),
            typeof(FilterControl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty FilterButtonTitleProperty =
            DependencyProperty.Register("FilterButtonTitle", typeof(string), typeof(FilterControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Writes go through this key, as OnSelectedFiltersChanged does; the SelectedFiltersCount
        /// property itself exposes only a getter.
        /// </summary>
        public static readonly DependencyPropertyKey SelectedFiltersCountPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedFiltersCount", typeof(int), typeof(FilterControl),
                new PropertyMetadata(0));

        public static readonly DependencyProperty CanApplyProperty = DependencyProperty.Register(
            "CanApply", typeof(bool), typeof(FilterControl), new PropertyMetadata(true));

        private const string FilterButtonName = "PART_FilterButton";
        private Button filterButton;
        private const string FilterPopupName = "PART_FilterPopup";
        private Popup filterPopup;
        private const string ApplyButtonName = "PART_ApplyButton";
        private Button applyButton;
        private const string SelectedFilterItemsControlName = "PART_FilterSelectedItemsControl";
        private ItemsControl selectedItemsControl;
        /// <summary>
        /// Set when the popup closes while the mouse is directly over the filter button, and
        /// consumed by the next click on that button.
        /// </summary>
        private bool isClosingTriggeredByFilterButton;

        public IEnumerable SelectedFilters
        {
            get => (IEnumerable) GetValue(SelectedFiltersProperty);
            set => SetValue(SelectedFiltersProperty, value);
        }

        public DataTemplate FilterTemplate
        {
            get => (DataTemplate) GetValue(FilterTemplateProperty);
            set => SetValue(FilterTemplateProperty, value);
        }

        public ICommand ApplyCommand
        {
            get => (ICommand) GetValue(ApplyCommandProperty);
            set => SetValue(ApplyCommandProperty, value);
        }

        public ICommand CancelCommand
        {
            get => (ICommand) GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        public ICommand DeleteCommand
        {
            get => (ICommand) GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        public ICommand ResetCommand
        {
            get => (ICommand) GetValue(ResetCommandProperty);
            set => SetValue(ResetCommandProperty, value);
        }

        public Style FilterButtonIconStyle
        {
            get => (Style) GetValue(FilterButtonIconStyleProperty);
            set => SetValue(FilterButtonIconStyleProperty, value);
        }

        public string FilterButtonTitle
        {
            get => (string) GetValue(FilterButtonTitleProperty);
            set => SetValue(FilterButtonTitleProperty, value);
        }

        public int SelectedFiltersCount => (int) GetValue(SelectedFiltersCountPropertyKey.DependencyProperty);

        public bool CanApply
        {
            get => (bool) GetValue(CanApplyProperty);
            set => SetValue(CanApplyProperty, value);
        }

        static FilterControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (FilterControl), 
                new FrameworkPropertyMetadata(typeof (FilterControl)));
        }

        public override void OnApplyTemplate()
        {
            // Detaching from the previous button keeps a re-applied template from leaving a
            // handler on an old part.
            if (filterButton != null)
            {
                filterButton.Click -= OnFilterButtonClick;
            }
            filterButton = GetTemplateChild(FilterButtonName) as Button;
            if (filterButton != null)
            {
                filterButton.Click += OnFilterButtonClick;
            }

            filterPopup = GetTemplateChild(FilterPopupName) as Popup;
            if (filterPopup != null)
            {
                filterPopup.Closed += OnFilterPopupClosed;
            }

            applyButton = GetTemplateChild(ApplyButtonName) as Button;
            if (applyButton != null)
            {
                applyButton.Click += OnApplyButtonClick;
            }

            selectedItemsControl = GetTemplateChild(SelectedFilterItemsControlName) as ItemsControl;
            if (selectedItemsControl != null)
            {
                // The recount is driven by container changes in the items control rather than by
                // the SelectedFilters collection itself, so the count follows what the template
                // displays.
                selectedItemsControl.ItemContainerGenerator.ItemsChanged += OnSelectedFiltersChanged;
            }

            base.OnApplyTemplate();

            // Removing first keeps repeated template applications from registering the same
            // handler twice. handledEventsToo is true, so chip deletes and clicks still arrive
            // after inner elements mark them handled.
            RemoveHandler(Chip.DeleteClickEvent, new RoutedEventHandler(OnChipDeleteClick));
            RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnResetAllFiltersButtonClick));
            AddHandler(Chip.DeleteClickEvent, new RoutedEventHandler(OnChipDeleteClick), true);
            // This receives every bubbling Click inside the control, so
            // OnResetAllFiltersButtonClick has to pick out the reset button by name.
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnResetAllFiltersButtonClick), true);
        }

        private void OnResetAllFiltersButtonClick(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is Button resetButton && resetButton.Name == "PART_ResetAllFiltersButton")
            {
                // Without a mutable IList, nothing is cleared and ResetCommand is not run either.
                if (!(SelectedFilters is IList selectedFilters))
                {
                    return;
                }

                selectedFilters.Clear();
                // A null command or a false CanExecute skips execution; every command in this
                // control follows the same pattern.
                if (ResetCommand?.CanExecute(null) == true)
                {
                    ResetCommand?.Execute(null);
                }
            }
        }

        private void OnSelectedFiltersChanged(object sender, ItemsChangedEventArgs e)
        {
            var collection = SelectedFilters as IList;
            // A SelectedFilters that is null or not an IList counts as 0.
            var count = collection?.Count ?? 0;
            SetValue(SelectedFiltersCountPropertyKey, count);
        }

        private void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // Closing the popup raises its Closed event, so OnFilterPopupClosed and its
            // CancelCommand also run when Apply is clicked.
            this.filterPopup.IsOpen = false;
            if (ApplyCommand?.CanExecute(null) == true)
            {
                ApplyCommand?.Execute(null);
            }
        }

        private void OnFilterPopupClosed(object sender, EventArgs e)
        {
            if (CancelCommand?.CanExecute(null) == true)
            {
                CancelCommand?.Execute(null);
            }

            // Mouse.DirectlyOver is the element under the pointer when the popup closes; if that
            // is the filter button, the close is treated as caused by pressing it, and the Click
            // that follows must not reopen the popup.
            isClosingTriggeredByFilterButton = Equals(Mouse.DirectlyOver, filterButton);
        }

        private void OnFilterButtonClick(object sender, RoutedEventArgs e)
        {
            // Swallowing one click after such a close makes the button toggle: press once to open
            // and press again to close, instead of the popup closing and reopening.
            if (isClosingTriggeredByFilterButton)
            {
                isClosingTriggeredByFilterButton = false;
                return;
            }

            this.filterPopup.IsOpen = true;
        }

        private void OnChipDeleteClick(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource is Chip chip))
            {
                return;
            }

            // The chip's DataContext is taken as the filter item: it is removed from the list and
            // passed as DeleteCommand's parameter, and a chip without a DataContext is ignored.
            var dataContext = chip.DataContext;
            if (dataContext == null)
            {
                return;
            }

            (SelectedFilters as IList)?.Remove(dataContext);
            if (DeleteCommand?.CanExecute(dataContext) == true)
            {
                DeleteCommand?.Execute(dataContext);
            }
        }
    }
}
