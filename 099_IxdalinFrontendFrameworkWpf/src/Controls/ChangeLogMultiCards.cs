/*
 * A tree view for change-log entries that tracks whether all of its expandable items are open and
 * mirrors that in ExpandedState. An item counts as expandable when it has a PART_ItemExpander
 * toggle and its TreeViewItem has child items. Two counters drive the flag: a visual-tree scan
 * sets them on Loaded and after removals or resets, and added items plus bubbling Checked and
 * Unchecked events move them by one step at a time. ExpandedState turns true when every expandable
 * item is open and false when none is, and is left alone in between. The timeline and card
 * templates are registered as implicit data templates when the template is applied.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    [TemplatePart(Name = PartItemExpander, Type = typeof(ToggleButton))]
    public class ChangeLogMultiCards : TreeView
    {
        private const string PartItemExpander = "PART_ItemExpander";
        /// <summary>
        /// Filters toggles down to expanders of items that actually have children, so a leaf's
        /// toggle neither adds to the total nor to the expanded count.
        /// </summary>
        private readonly Func<ToggleButton, bool> predicateExpandableTreeViewItems = element =>
        {
            if (PartItemExpander.Equals(element.Name))
            {
                var found = UiUtils.FindParent<TreeViewItem>(element);
                if (found != null && !found.Items.IsEmpty)
                {
                    return true;
                }
            }

            return false;
        };

        public static readonly DependencyProperty TimeLineTemplateProperty = DependencyProperty.Register(
            nameof(TimeLineTemplate),
            typeof(HierarchicalDataTemplate),
            typeof(ChangeLogMultiCards),
            new PropertyMetadata(default(HierarchicalDataTemplate)));

        public static readonly DependencyProperty CardTemplateProperty = DependencyProperty.Register(
            nameof(CardTemplate), 
            typeof(HierarchicalDataTemplate), 
            typeof(ChangeLogMultiCards),
            new PropertyMetadata(default(HierarchicalDataTemplate)));

        public static readonly DependencyProperty ChangeLogContentTemplateProperty = DependencyProperty.Register(
            nameof(ChangeLogContentTemplate),
            typeof(DataTemplate),
            typeof(ChangeLogMultiCards),
            new PropertyMetadata(default(DataTemplate)));

        /// <summary>
        /// Defaults to 180 device-independent units; only stored here for the template to use.
        /// </summary>
        public static readonly DependencyProperty TimeStampWidthProperty = DependencyProperty.Register(
            nameof(TimeStampWidth), 
            typeof(double), 
            typeof(ChangeLogMultiCards),
            new PropertyMetadata(180.0));

        public static readonly DependencyProperty LoadMoreCommandProperty = DependencyProperty.Register(
            nameof(LoadMoreCommand), 
            typeof(ICommand), 
            typeof(ChangeLogMultiCards),
            new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty ExportCommandProperty = DependencyProperty.Register(
            nameof(ExportCommand),
            typeof(ICommand),
            typeof(ChangeLogMultiCards),
            new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// Kept in sync with the counters by this class; the template or a view model can bind to
        /// it to show an expand-all or collapse-all state.
        /// </summary>
        public static readonly DependencyProperty ExpandedStateProperty = DependencyProperty.Register(
            nameof(ExpandedState), 
            typeof(bool), 
            typeof(ChangeLogMultiCards),
            new PropertyMetadata(false));

        /// <summary>
        /// Number of expandable items found; compared with NumberOfExpandedItems to decide when
        /// everything is open.
        /// </summary>
        private int MaxNumberOfItems
        {
            get;
            set;
        }

        /// <summary>
        /// Number of expandable items whose toggle is checked; it moves by one per Checked or
        /// Unchecked event between full recounts.
        /// </summary>
        private int NumberOfExpandedItems
        {
            get;
            set;
        }

        static ChangeLogMultiCards()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChangeLogMultiCards), new FrameworkPropertyMetadata(typeof(ChangeLogMultiCards)));
        }

        public ChangeLogMultiCards()
        {
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Replaces any incremental count with a scan of the toggles that exist in the visual
            // tree once the control has loaded.
            MaxNumberOfItems = UiUtils.FindAllChilds<ToggleButton>(this, predicateExpandableTreeViewItems).Count();
        }

        public override void OnApplyTemplate()
        {
            if (TimeLineTemplate != null)
            {
                // Keying by DataTemplateKey makes it the implicit template for its DataType inside
                // this tree; a template set after the control template is applied is not
                // registered until OnApplyTemplate runs again.
                Resources[TimeLineTemplate.DataTemplateKey] = TimeLineTemplate;
            }

            if (CardTemplate != null)
            {
                Resources[CardTemplate.DataTemplateKey] = CardTemplate;
            }

            base.OnApplyTemplate();
            // Registered on the tree itself, so Checked and Unchecked bubbling up from any
            // descendant toggle arrive here; the handlers apply the expander filter.
            AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ChangeLogChildExpanded));
            AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(ChangeLogChildCollapsed));
        }

        public HierarchicalDataTemplate TimeLineTemplate
        {
            get => (HierarchicalDataTemplate)GetValue(TimeLineTemplateProperty);
            set => SetValue(TimeLineTemplateProperty, value);
        }

        public HierarchicalDataTemplate CardTemplate
        {
            get => (HierarchicalDataTemplate)GetValue(CardTemplateProperty);
            set => SetValue(CardTemplateProperty, value);
        }

        public DataTemplate ChangeLogContentTemplate
        {
            get => (DataTemplate)GetValue(ChangeLogContentTemplateProperty);
            set => SetValue(ChangeLogContentTemplateProperty, value);
        }

        public double TimeStampWidth
        {
            get => (double)GetValue(TimeStampWidthProperty);
            set => SetValue(TimeStampWidthProperty, value);
        }

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        public ICommand ExportCommand
        {
            get => (ICommand)GetValue(ExportCommandProperty);
            set => SetValue(ExportCommandProperty, value);
        }

        public bool ExpandedState
        {
            get => (bool)GetValue(ExpandedStateProperty);
            set => SetValue(ExpandedStateProperty, value);
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (e != null)
            {
                if (e.NewItems != null)
                {
                    // Counters move by the size of the change; a Reset change carries no item
                    // lists, so it and removals are recounted from the tree after layout.
                    MaxNumberOfItems += e.NewItems.Count;
                }

                if (e.OldItems != null)
                {
                    MaxNumberOfItems -= e.OldItems.Count;
                }

                if (e.OldItems != null || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                {
                    // Deferred to Loaded priority so the item containers are regenerated before
                    // the tree is scanned; scanning at once would count the old containers.
                    Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(RecountItems));
                }

                // While everything is expanded, new items are counted as expanded too, keeping the
                // all-open state; for example 3 of 3 open plus 2 added gives 5 of 5.
                if (ExpandedState && e.NewItems != null)
                {
                    NumberOfExpandedItems += e.NewItems.Count;
                }
            }
        }

        /// <summary>
        /// Rescans for both counts; with 5 expandable items, 0 open sets ExpandedState false, 5
        /// open sets it true, and 3 open leaves it unchanged.
        /// </summary>
        private void RecountItems()
        {
            MaxNumberOfItems = UiUtils.FindAllChilds<ToggleButton>(this, predicateExpandableTreeViewItems).Count();
            NumberOfExpandedItems = UiUtils.FindAllChilds<ToggleButton>(this, t => predicateExpandableTreeViewItems(t) && t.IsChecked == true).Count();
            if (NumberOfExpandedItems == 0)
            {
                ExpandedState = false;
            }
            else if (NumberOfExpandedItems == MaxNumberOfItems)
            {
                ExpandedState = true;
            }
        }

        /// <summary>
        /// For example, with 4 expandable items and 3 open, checking the last one brings the count
        /// to 4 and sets ExpandedState true.
        /// </summary>
        private void ChangeLogChildExpanded(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ToggleButton toggleButton && predicateExpandableTreeViewItems(toggleButton))
            {
                NumberOfExpandedItems++;
                if (!ExpandedState && NumberOfExpandedItems == MaxNumberOfItems)
                {
                    ExpandedState = true;
                }
            }
        }

        /// <summary>
        /// Only reaching zero clears the flag; collapsing one of 4 open items leaves ExpandedState
        /// true until all are closed.
        /// </summary>
        private void ChangeLogChildCollapsed(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ToggleButton toggleButton && predicateExpandableTreeViewItems(toggleButton))
            {
                NumberOfExpandedItems--;
                if (ExpandedState && NumberOfExpandedItems == 0)
                {
                    ExpandedState = false;
                }
            }
        }
    }
}
