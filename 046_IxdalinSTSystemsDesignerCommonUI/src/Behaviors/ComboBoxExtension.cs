/*
 * Attached properties that extend a WPF ComboBox in three ways: a TextBox can open its enclosing
 * combo box's drop-down on click or focus, a combo box can replay the click that closed its
 * drop-down onto the element under the pointer, and a combo box whose template holds a ListView
 * named ItemsPresenter can keep several selected items. For multi-select, a static map ties each
 * template ListView to its ComboBox. The ListView's SelectionChanged handler looks the combo box
 * up in that map and writes SelectedItems and a comma-joined SelectedItemsText back onto it.
 * Loaded and Unloaded handlers add and remove this wiring as the combo box enters and leaves the
 * visual tree.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Behaviors
{
    public class ComboBoxExtension : DependencyObject
    {
        /// <summary>
        /// DisplayText, Hint, SelectedItems and SelectedItemsText have no change callback, so
        /// setting them only stores the value; in multi-select mode this class writes SelectedItems
        /// and SelectedItemsText itself.
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.RegisterAttached(
            "DisplayText",
            typeof(string),
            typeof(ComboBoxExtension));

        /// <summary>
        /// Takes effect only on a TextBox; on any other element the change callback does nothing.
        /// </summary>
        public static readonly DependencyProperty OpenDropDownOnClickProperty = DependencyProperty.RegisterAttached(
            "OpenDropDownOnClick",
            typeof(bool),
            typeof(ComboBoxExtension),
            new PropertyMetadata(false, OpenOnClickChanged));

        /// <summary>
        /// Takes effect only on a ComboBox; true hooks its drop-down opened and closed events.
        /// </summary>
        public static readonly DependencyProperty FastCloseProperty = DependencyProperty.RegisterAttached(
            "FastClose",
            typeof(bool),
            typeof(ComboBoxExtension),
            new PropertyMetadata(false, FastCloseChanged));

        public static readonly DependencyProperty HintProperty = DependencyProperty.RegisterAttached(
            "Hint",
            typeof(string),
            typeof(ComboBoxExtension));

        /// <summary>
        /// Defaults to Single; switching to Multiple on a ComboBox hooks its template ListView, and
        /// switching away unhooks it.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.RegisterAttached(
            "SelectionMode",
            typeof(SelectionMode),
            typeof(ComboBoxExtension),
            new PropertyMetadata(SelectionMode.Single, SelectionModeChanged));

        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached(
            "SelectedItems",
            typeof(IList),
            typeof(ComboBoxExtension));

        public static readonly DependencyProperty SelectedItemsTextProperty = DependencyProperty.RegisterAttached(
            "SelectedItemsText",
            typeof(string),
            typeof(ComboBoxExtension));

        /// <summary>
        /// Shared by every combo box that uses FastClose. It is cleared when a drop-down opens and
        /// set when a mouse button goes down outside the captured combo box, so on close it tells
        /// whether a click elsewhere dismissed the drop-down.
        /// </summary>
        private static bool _mouseDownRaised = false;
        /// <summary>
        /// Maps each multi-select combo box's item list back to its combo box. Entries are removed
        /// when SelectionMode leaves Multiple or the combo box is unloaded.
        /// </summary>
        private static readonly Dictionary<ListView, ComboBox> _itemsContainers = new Dictionary<ListView, ComboBox>();

        /// <summary>
        /// Private attached property that stores, on each template ListView, the handler that
        /// refreshes SelectedItemsText when a selected item raises PropertyChanged.
        /// </summary>
        private static readonly DependencyProperty ItemChangedHandlerProperty = DependencyProperty.RegisterAttached(
            "ItemChangedHandler",
            typeof(PropertyChangedEventHandler),
            typeof(ComboBoxExtension));

        public static bool GetFastClose(DependencyObject obj)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            return (bool)obj.GetValue(FastCloseProperty);
        }

        public static void SetFastClose(DependencyObject obj, bool value)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            obj.SetValue(FastCloseProperty, value);
        }

        public static string GetDisplayText(DependencyObject obj)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            return (string)obj.GetValue(DisplayTextProperty);
        }

        public static void SetDisplayText(DependencyObject obj, string value)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            obj.SetValue(DisplayTextProperty, value);
        }

        public static bool GetOpenDropDownOnClick(DependencyObject obj)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            return (bool)obj.GetValue(OpenDropDownOnClickProperty);
        }

        public static void SetOpenDropDownOnClick(DependencyObject obj, bool value)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            obj.SetValue(OpenDropDownOnClickProperty, value);
        }

        public static string GetHint(DependencyObject obj)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            return (string)obj.GetValue(HintProperty);
        }

        public static void SetHint(DependencyObject obj, string value)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            obj.SetValue(HintProperty, value);
        }

        public static SelectionMode GetSelectionMode(DependencyObject obj)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            return (SelectionMode)obj.GetValue(SelectionModeProperty);
        }

        public static void SetSelectionMode(DependencyObject obj, SelectionMode value)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            obj.SetValue(SelectionModeProperty, value);
        }

        public static IList GetSelectedItems(DependencyObject obj)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            return (IList)obj.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject obj, IList value)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            obj.SetValue(SelectedItemsProperty, value);
        }

        public static string GetSelectedItemsText(DependencyObject obj)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            return (string)obj.GetValue(SelectedItemsTextProperty);
        }

        public static void SetSelectedItemsText(DependencyObject obj, string value)
        {
            ArgumentChecker.ThrowIfNull(() => obj);

            obj.SetValue(SelectedItemsTextProperty, value);
        }

        private static void OpenOnClickChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var open = (bool)args.NewValue;
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // Hooking both preview mouse-down and GotFocus opens the drop-down for a click and
                // also when focus arrives without a click.
                if (open)
                {
                    textBox.PreviewMouseLeftButtonDown += OpenDropDown;
                    textBox.GotFocus += OpenDropDown;
                }
                else
                {
                    textBox.PreviewMouseLeftButtonDown -= OpenDropDown;
                    textBox.GotFocus -= OpenDropDown;
                }
            }
        }

        private static void OpenDropDown(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree from the text box to its first ComboBox ancestor.
            var dependencyObject = sender as DependencyObject;

            while (dependencyObject != null && !(dependencyObject is ComboBox))
            {
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }

            (dependencyObject as ComboBox).IsDropDownOpen = true;
        }

        /// <summary>
        /// See http://stackoverflow.com/questions/1667028/frustrated-with-combobox-in-wpf
        /// </summary>
        private static void FastCloseChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var close = (bool)args.NewValue;
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (close)
                {
                    // These handlers stay attached while FastClose is true; the mouse hook itself
                    // is attached anew on each opening in OnDropDownOpened.
                    comboBox.DropDownOpened += OnDropDownOpened;
                    comboBox.DropDownClosed += OnDropDownClosed;
                }
                else
                {
                    comboBox.DropDownOpened -= OnDropDownOpened;
                    comboBox.DropDownClosed -= OnDropDownClosed;
                }
            }
        }

        private static void OnDropDownOpened(object sender, EventArgs e)
        {
            // Reset so that a click from an earlier opening cannot trigger a replay when this
            // opening closes.
            _mouseDownRaised = false;
            if (sender is ComboBox control)
            {
                // While the drop-down is open the combo box captures the mouse, so clicks
                // elsewhere reach it only through this outside-captured-element handler.
                Mouse.AddPreviewMouseDownOutsideCapturedElementHandler(control, OnPreviewMouseDown);
            }
        }

        private static void OnDropDownClosed(object sender, EventArgs e)
        {
            if (sender is ComboBox control)
            {
                // Removed on every close so that handlers do not pile up over repeated openings.
                Mouse.RemovePreviewMouseDownOutsideCapturedElementHandler(control, OnPreviewMouseDown);
            }

            // Mouse.DirectlyOver is the element under the pointer once the drop-down has closed;
            // the click is replayed there only if a click outside the drop-down closed it.
            if (Mouse.DirectlyOver is UIElement uiElement)
            {
                if (_mouseDownRaised && uiElement != null)
                {
                    var mouseDownFromCombo = _mouseDownRaised;
                    if (mouseDownFromCombo)
                    {
                        var elementClickedPoint = Mouse.GetPosition(uiElement);
                        // Hit-tests the element at the pointer position relative to itself;
                        // FilterCallback does the work by raising the replayed mouse-down.
                        VisualTreeHelper.HitTest(uiElement, FilterCallback, ResultCallback, new PointHitTestParameters(elementClickedPoint));
                    }
                }
            }
        }
        
        private static void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDownRaised = true;
        }

        /// <summary>
        /// Raises a synthetic left-button MouseDown on the first UIElement the hit test visits, the
        /// element under the pointer, and returns Stop so the event is raised only once;
        /// non-UIElement visuals return Continue.
        /// </summary>
        private static HitTestFilterBehavior FilterCallback(DependencyObject sender)
        {
            if (sender is UIElement element)
            {
                var eventArg = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left)
                {
                    RoutedEvent = Mouse.MouseDownEvent,
                    Source = element
                };
                element.RaiseEvent(eventArg);

                return HitTestFilterBehavior.Stop;
            }

            return HitTestFilterBehavior.Continue;
        }

        /// <summary>
        /// The hit test requires a result callback, but results are not used because the filter
        /// does all the work.
        /// </summary>
        private static HitTestResultBehavior ResultCallback(HitTestResult result)
        {
            return HitTestResultBehavior.Continue;
        }

        #region Multi-Select ComboBox

        private static void SelectionModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var mode = (SelectionMode)args.NewValue;
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (mode == SelectionMode.Multiple)
                {
                    // Before the combo box is loaded, its template may not be applied yet and
                    // FindName could miss the ListView, so subscription waits for Loaded.
                    if (comboBox.IsLoaded)
                    {
                        SubscribeSelectionChanged(comboBox);
                    }
                    else
                    {
                        comboBox.Loaded += OnComboBoxLoaded;
                    }
                }
                else
                {
                    // Removing handlers that were never added has no effect, so this branch also
                    // runs correctly when Multiple was never set.
                    comboBox.Loaded -= OnComboBoxLoaded;
                    comboBox.Unloaded -= OnComboBoxUnloaded;
                    // A default KeyValuePair has a null Key, so listView is null when this combo
                    // box has no entry in the map.
                    var listView = _itemsContainers.Where(p => p.Value == comboBox).FirstOrDefault().Key;
                    if (listView != null)
                    {
                        listView.SelectionChanged -= OnListViewSelectionChanged;
                        _itemsContainers.Remove(listView);
                    }
                }
            }
        }

        private static void SubscribeSelectionChanged(ComboBox comboBox)
        {
            // The control template must contain a ListView named ItemsPresenter; the indexer
            // overwrites an existing entry for the same ListView instead of throwing on a
            // duplicate key.
            var itemsContainer = comboBox.Template.FindName("ItemsPresenter", comboBox) as ListView;
            _itemsContainers[itemsContainer] = comboBox;
            itemsContainer.SelectionChanged += OnListViewSelectionChanged;
            // Unloaded and Loaded hand off to each other: unloading unhooks the ListView and
            // re-arms Loaded, and loading again hooks it anew, so a combo box that leaves and
            // re-enters the tree keeps working.
            comboBox.Unloaded += OnComboBoxUnloaded;
        }

        private static void OnComboBoxUnloaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            comboBox.Unloaded -= OnComboBoxUnloaded;
            var listView = _itemsContainers.Where(p => p.Value == comboBox).FirstOrDefault().Key;
            if (listView != null)
            {
                listView.SelectionChanged -= OnListViewSelectionChanged;
                _itemsContainers.Remove(listView);
            }

            comboBox.Loaded += OnComboBoxLoaded;
        }

        private static void OnComboBoxLoaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            (sender as ComboBox).Loaded -= OnComboBoxLoaded;
            SubscribeSelectionChanged(comboBox);
        }

        private static void OnListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listView = sender as ListView;
            var comboBox = _itemsContainers[listView];
            // SelectedItems receives the ListView's own SelectedItems collection, not a copy, so
            // it follows later selection changes too.
            SetSelectedItems(comboBox, listView.SelectedItems);
            ResetItemsText(listView, comboBox);

            // One handler instance is kept per list view, so the -= below removes the handler
            // added in an earlier call.
            var handler = (PropertyChangedEventHandler)listView.GetValue(ItemChangedHandlerProperty);
            if (handler == null)
            {
                handler = 
                    (s, args) => 
                    {
                        ResetItemsText(listView, comboBox);
                    };
                listView.SetValue(ItemChangedHandlerProperty, handler);
            }

            // Items added to the selection get the handler, so a property change on a selected
            // item, which may change its ToString, refreshes the text; items that leave the
            // selection lose it.
            foreach (var item in e.AddedItems)
            {
                var addedItem = item as INotifyPropertyChanged;
                if (addedItem != null)
                {
                    addedItem.PropertyChanged += handler;
                }
            }

            foreach (var item in e.RemovedItems)
            {
                var removedItem = item as INotifyPropertyChanged;
                if (removedItem != null)
                {
                    removedItem.PropertyChanged -= handler;
                }
            }
        }

        private static void ResetItemsText(ListView listView, ComboBox comboBox)
        {
            // Joins each selected item's ToString with ", "; for example, items A and B give "A,
            // B", and no selection gives an empty string.
            var itemsText = new List<string>();
            foreach (var item in listView.SelectedItems)
            {
                itemsText.Add(item.ToString());
            }

            SetSelectedItemsText(comboBox, string.Join(", ", itemsText));
        }

        #endregion Multi-Select ComboBox
    }
}
