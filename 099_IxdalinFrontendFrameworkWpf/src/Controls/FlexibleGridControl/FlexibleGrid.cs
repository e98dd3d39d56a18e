namespace Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Configurable control to display flexible grid
    /// with empty cells for dynamic data adding.
    /// </summary>
    public class FlexibleGrid : ListBox
    {
        /// <summary>
        /// Columns count of <see cref="FlexibleGrid"/>
        /// </summary>
        public static readonly DependencyProperty ColumnsCountProperty = DependencyProperty.Register(
            nameof(ColumnsCount),
            typeof(int),
            typeof(FlexibleGrid),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Rows count of <see cref="FlexibleGrid"/>
        /// </summary>
        public static readonly DependencyProperty RowsCountProperty = DependencyProperty.Register(
            nameof(RowsCount),
            typeof(int),
            typeof(FlexibleGrid),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Maximum of columns count of <see cref="FlexibleGrid"/>
        /// </summary>
        public static readonly DependencyProperty MaxColumnsCountProperty = DependencyProperty.Register(
            nameof(MaxColumnsCount),
            typeof(int),
            typeof(FlexibleGrid),
            new PropertyMetadata(500));

        /// <summary>
        /// Maximum of rows count of <see cref="FlexibleGrid"/>
        /// </summary>
        public static readonly DependencyProperty MaxRowsCountProperty = DependencyProperty.Register(
            nameof(MaxRowsCount),
            typeof(int),
            typeof(FlexibleGrid),
            new PropertyMetadata(500));

        /// <summary>
        /// Height of inner items
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
            nameof(ItemHeight),
            typeof(double),
            typeof(FlexibleGrid),
            new PropertyMetadata(50D, OnItemSizeDependencyPropertyChanged));

        /// <summary>
        /// Width of inner items
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
            nameof(ItemWidth),
            typeof(double),
            typeof(FlexibleGrid),
            new PropertyMetadata(50D, OnItemSizeDependencyPropertyChanged));

        /// <summary>
        /// Padding of inner items
        /// </summary>
        public static readonly DependencyProperty ItemPaddingProperty = DependencyProperty.Register(
            nameof(ItemPadding),
            typeof(Thickness),
            typeof(FlexibleGrid),
            new PropertyMetadata(new Thickness(), OnItemSizeDependencyPropertyChanged));

        /// <summary>
        /// Length of inner placeholders
        /// </summary>
        public static readonly DependencyProperty InnerPlaceholderLengthProperty = DependencyProperty.Register(
            nameof(InnerPlaceholderLength),
            typeof(double),
            typeof(FlexibleGrid),
            new PropertyMetadata(10D));

        /// <summary>
        /// Command for handling displaced items
        /// </summary>
        public static readonly DependencyProperty HandleDisplacedItemCommandProperty = DependencyProperty.Register(
        nameof(HandleDisplacedItemCommand),
        typeof(ICommand),
        typeof(FlexibleGrid));

        /// <summary>
        /// Command for grid layout update
        /// </summary>
        public static readonly DependencyProperty RefreshLayoutCommandProperty = DependencyProperty.Register(
        nameof(RefreshLayoutCommand),
        typeof(ICommand),
        typeof(FlexibleGrid));

        /// <summary>
        /// Command for assigning item position
        /// </summary>
        public static readonly DependencyProperty DefinePositionCommandProperty = DependencyProperty.Register(
        nameof(DefinePositionCommand),
        typeof(ICommand),
        typeof(FlexibleGrid));

        /// <summary>
        /// Placeholders count
        /// </summary>
        public static readonly DependencyProperty PlaceholdersCountProperty = DependencyProperty.Register(
        nameof(PlaceholdersCount),
        typeof(PlaceholdersCount),
        typeof(FlexibleGrid));

        /// <summary>
        /// String format name for drag and drop operations
        /// </summary>
        public static readonly DependencyProperty DataFormatProperty = DependencyProperty.Register(
            nameof(DataFormat),
            typeof(string),
            typeof(FlexibleGrid));

        /// <summary>
        /// Binding path name of item's logical row in grid 
        /// </summary>
        public static readonly DependencyProperty ItemRowMemberProperty = DependencyProperty.Register(
            nameof(ItemRowMember),
            typeof(string),
            typeof(FlexibleGrid));

        /// <summary>
        /// Binding path name of item's logical column in grid 
        /// </summary>
        public static readonly DependencyProperty ItemColumnMemberProperty = DependencyProperty.Register(
            nameof(ItemColumnMember),
            typeof(string),
            typeof(FlexibleGrid));

        /// <summary>
        /// Hint element showing when element is dragged over grid  
        /// </summary>
        public static readonly DependencyProperty DropItemHintProperty = DependencyProperty.Register(
            nameof(DropItemHint),
            typeof(FrameworkElement),
            typeof(FlexibleGrid));

        /// <summary>
        /// True when user drags and element over grid
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register(
            nameof(IsHighlighted),
            typeof(bool),
            typeof(FlexibleGrid));

        /// <summary>
        /// Datatemplate showed on inner placeholders when element is dragged over the grid
        /// </summary>
        public static readonly DependencyProperty DragOverPlaceholderDataTemplateProperty = DependencyProperty.RegisterAttached(
             "DragOverPlaceholderDataTemplate",
             typeof(DataTemplate),
             typeof(FlexibleGrid));

        /// <summary>
        /// Logical item row
        /// </summary>
        public static readonly DependencyProperty RowProperty = DependencyProperty.RegisterAttached(
            "Row",
            typeof(int),
            typeof(FlexibleGrid),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Logical item column
        /// </summary>
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached(
            "Column",
            typeof(int),
            typeof(FlexibleGrid),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly Dictionary<object, GridPosition> pendingItems = new Dictionary<object, GridPosition>();
        private bool isInitialized = false;
        private Grid contentGrid;
        private Grid placeholdersGrid;
        private bool displacedChildHandling = false;
        private bool layoutUpdated = false;

        static FlexibleGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(FlexibleGrid),
                new FrameworkPropertyMetadata(typeof(FlexibleGrid)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlexibleGrid"/> class
        /// </summary>
        public FlexibleGrid()
        {
            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// Gets or sets columns count
        /// </summary>
        public int ColumnsCount
        {
            get { return (int)this.GetValue(ColumnsCountProperty); }
            set { this.SetValue(ColumnsCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets rows count
        /// </summary>
        public int RowsCount
        {
            get { return (int)this.GetValue(RowsCountProperty); }
            set { this.SetValue(RowsCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets maximum columns count
        /// </summary>
        public int MaxColumnsCount
        {
            get { return (int)this.GetValue(MaxColumnsCountProperty); }
            set { this.SetValue(MaxColumnsCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets maximum rows count
        /// </summary>
        public int MaxRowsCount
        {
            get { return (int)this.GetValue(MaxRowsCountProperty); }
            set { this.SetValue(MaxRowsCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets placeholders count
        /// </summary>
        public PlaceholdersCount PlaceholdersCount
        {
            get { return (PlaceholdersCount)this.GetValue(PlaceholdersCountProperty); }
            set { this.SetValue(PlaceholdersCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets command for handling displaced conainer
        /// </summary>
        public ICommand HandleDisplacedItemCommand
        {
            get { return (ICommand)this.GetValue(HandleDisplacedItemCommandProperty); }
            set { this.SetValue(HandleDisplacedItemCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets command fro grid layout update
        /// </summary>
        public ICommand RefreshLayoutCommand
        {
            get { return (ICommand)this.GetValue(RefreshLayoutCommandProperty); }
            set { this.SetValue(RefreshLayoutCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets command for item position definition
        /// </summary>
        public ICommand DefinePositionCommand
        {
            get { return (ICommand)this.GetValue(DefinePositionCommandProperty); }
            set { this.SetValue(DefinePositionCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets width of inner item
        /// </summary>
        public double ItemWidth
        {
            get { return (double)this.GetValue(ItemWidthProperty); }
            set { this.SetValue(ItemWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets height of inner item
        /// </summary>
        public double ItemHeight
        {
            get { return (double)this.GetValue(ItemHeightProperty); }
            set { this.SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets padding of inner item
        /// </summary>
        public Thickness ItemPadding
        {
            get { return (Thickness)this.GetValue(ItemPaddingProperty); }
            set { this.SetValue(ItemPaddingProperty, value); }
        }

        /// <summary>
        /// Gets or sets length of inner placeholders
        /// </summary>
        public double InnerPlaceholderLength
        {
            get { return (double)this.GetValue(InnerPlaceholderLengthProperty); }
            set { this.SetValue(InnerPlaceholderLengthProperty, value); }
        }

        /// <summary>
        /// Gets or sets string format name for drag and drop operations
        /// </summary>
        public string DataFormat
        {
            get { return (string)this.GetValue(DataFormatProperty); }
            set { this.SetValue(DataFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets binding path name of item's logical row in grid
        /// </summary>
        public string ItemRowMember
        {
            get { return (string)this.GetValue(ItemRowMemberProperty); }
            set { this.SetValue(ItemRowMemberProperty, value); }
        }

        /// <summary>
        /// Gets or sets binding path name of item's logical column in grid
        /// </summary>
        public string ItemColumnMember
        {
            get { return (string)this.GetValue(ItemColumnMemberProperty); }
            set { this.SetValue(ItemColumnMemberProperty, value); }
        }

        /// <summary>
        /// Gets or sets hint element showing when element is dragged over grid
        /// </summary>
        public FrameworkElement DropItemHint
        {
            get { return (FrameworkElement)this.GetValue(DropItemHintProperty); }
            set { this.SetValue(DropItemHintProperty, value); }
        }

        /// <summary>
        /// Gets or sets datatemplate showed on inner placeholders
        /// when element is dragged over the grid
        /// </summary>
        public DataTemplate DragOverPlaceholderDataTemplate
        {
            get { return (DataTemplate)this.GetValue(DragOverPlaceholderDataTemplateProperty); }
            set { this.SetValue(DragOverPlaceholderDataTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets value indicates whether element is dragged over grid
        /// </summary>
        public bool IsHighlighted
        {
            get { return (bool)this.GetValue(IsHighlightedProperty); }
            set { this.SetValue(IsHighlightedProperty, value); }
        }

        /// <summary>
        /// Sets logical item row
        /// </summary>
        /// <param name="s">Element</param>
        /// <param name="value">Item</param>
        public static void SetRow(DependencyObject s, object value)
        {
            s?.SetValue(RowProperty, value);
        }

        /// <summary>
        /// Gets logical item row
        /// </summary>
        /// <param name="s">Element</param>
        /// <returns>Item</returns>
        public static int GetRow(DependencyObject s)
        {
            return (int?)s?.GetValue(RowProperty) ?? 0;
        }

        /// <summary>
        /// Sets logical item columns
        /// </summary>
        /// <param name="s">Element</param>
        /// <param name="value">Item</param>
        public static void SetColumn(DependencyObject s, object value)
        {
            s?.SetValue(ColumnProperty, value);
        }

        /// <summary>
        /// Gets logical item columns
        /// </summary>
        /// <param name="s">Element</param>
        /// <returns>Item</returns>
        public static int GetColumn(DependencyObject s)
        {
            return (int?)s?.GetValue(ColumnProperty) ?? 0;
        }

        /// <summary>
        /// Get grid item by logical row and column internal indexes
        /// </summary>
        /// <param name="row">Logical grid row</param>
        /// <param name="column">Logical grid column</param>
        /// <returns>Found element</returns>
        public FlexibleGridItem GetItemContainerByVirtualIndexes(int row, int column)
        {
            // Matches by Grid.Row and Grid.Column on the containers, not by the logical Row/Column
            // attached properties.
            return contentGrid.Children.Cast<FlexibleGridItem>().FirstOrDefault(c => Grid.GetRow(c) == row && Grid.GetColumn(c) == column);
        }

        /// <summary>
        /// Property changed handler
        /// Refreshes grid size in case when item size was changed
        /// </summary>
        /// <param name="sender">Element</param>
        /// <param name="args">Event arguments</param>
        private static void OnItemSizeDependencyPropertyChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            if (sender is FlexibleGrid grid && grid.isInitialized)
            {
                grid.UpdateSizes();
            }
        }

        /// <summary>
        /// Overridden method creates <see cref="FlexibleGridItem"/> for list items 
        /// </summary>
        /// <returns><see cref="FlexibleGridItem"/> element</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            FlexibleGridItem result = new FlexibleGridItem();
            result.Drop += this.OnDrop;
            return result;
        }

        /// <summary>
        /// Overridden method prepares and populates new <see cref="FlexibleGridItem"/> with item position
        /// </summary>
        /// <param name="element">List item representation</param>
        /// <param name="item">ListBoxItem source</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is FlexibleGridItem gridItem)
            {
                if (!string.IsNullOrEmpty(this.ItemRowMember))
                {
                    gridItem.SetBinding(RowProperty, new Binding(this.ItemRowMember));
                }

                if (!string.IsNullOrEmpty(this.ItemColumnMember))
                {
                    gridItem.SetBinding(ColumnProperty, new Binding(this.ItemColumnMember));
                }

                // An item dropped from outside was stored with its target position in OnDrop. The
                // position is applied once the container is created, and the entry is removed so
                // later refreshes read the container's own values.
                if (item != null && this.pendingItems.TryGetValue(item, out GridPosition position))
                {
                    this.pendingItems.Remove(item);
                    SetRow(element, position.Row);
                    SetColumn(element, position.Column);
                    // IsJustAdded is true only during selection and BringIntoView, so
                    // FlexibleGridItem can tell this selection apart from a user one.
                    gridItem.IsJustAdded = true;
                    this.UnselectAll();
                    gridItem.IsSelected = true;
                    gridItem.BringIntoView();
                    gridItem.IsJustAdded = false;
                }
            }
        }

        /// <summary>
        /// Overridden method called when list items source has changed
        /// </summary>
        /// <param name="e">Operation arguments</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Skipped before the template parts are found and while a displaced item is being
            // handled. The handler may remove that item, and OnDrop refreshes once at the end.
            if (this.placeholdersGrid != null && this.contentGrid != null && !this.displacedChildHandling && e != null)
            {
                if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // A removal reports through RefreshLayoutCommand. A reset refreshes without
                    // raising it.
                    this.RefreshVirtualGrid(e.Action == NotifyCollectionChangedAction.Remove);
                }
            }
        }

        /// <summary>
        /// Overridden MouseUp handler
        /// </summary>
        /// <param name="e">Mouse event arguments</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Clearing before base handling keeps at most the clicked item selected in this
            // multi-selection ListBox.
            this.SelectedItems.Clear();
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// XAML elelemnt loaded event handler
        /// </summary>
        /// <param name="sender">Element</param>
        /// <param name="e">Event arguments</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.InitGrids();
            this.RefreshVirtualGrid(false);
        }

        /// <summary>
        /// Initializes grid elements
        /// </summary>
        private void InitGrids()
        {
            this.contentGrid = this.FindGrid(this, "PART_FlexibleGrid");
            this.placeholdersGrid = this.FindGrid(this, "PART_Placeholders");
            // Seeds the single cell used by the empty grid; AdjustVirtualGrid adds placeholders
            // for every later cell.
            this.placeholdersGrid.Children.Add(this.GetPlaceholder(0, 0));
            // Size property callbacks do nothing until this is set, because UpdateSizes needs both
            // template grids.
            this.isInitialized = true;
        }

        /// <summary>
        /// Finds XAML grid by name
        /// </summary>
        /// <param name="parent">Start search element in element tree</param>
        /// <param name="name">Grid name</param>
        /// <returns>Found Grid or Null if Grid is not exists</returns>
        private Grid FindGrid(DependencyObject parent, string name)
        {
            Grid result = null;
            // Matches on the Name property and searches depth-first through the visual tree, so
            // the template must be applied first. Returns null when no grid has that name.
            if (parent is Grid grid && (string)grid.GetValue(NameProperty) == name)
            {
                result = grid;
            }
            else
            {
                int childCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; result == null && i < childCount; i++)
                {
                    result = this.FindGrid(VisualTreeHelper.GetChild(parent, i), name);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets <see cref="FlexibleGridItemPlaceholder"/> element which supports alignment and size grid features
        /// </summary>
        /// <param name="row">Placeholder's logical row</param>
        /// <param name="column">Placeholder's logical column</param>
        /// <returns><see cref="FlexibleGridItemPlaceholder"/> element</returns>
        private FlexibleGridItemPlaceholder GetPlaceholder(int row, int column)
        {
            FlexibleGridItemPlaceholder result = new FlexibleGridItemPlaceholder(this);
            result.SetValue(Grid.RowProperty, row);
            result.SetValue(Grid.ColumnProperty, column);
            result.Drop += this.OnDrop;
            return result;
        }

        /// <summary>
        /// Gets count of grid placeholders before list items
        /// </summary>
        /// <param name="verticalDirection"><see langword="true"/> for vertical direction, <see langword="false"/> for horizontal</param>
        /// <returns>Count placeholders before list items</returns>
        private int GetBeforePlaceholdersCount(bool verticalDirection)
        {
            return verticalDirection ? this.PlaceholdersCount.Top : this.PlaceholdersCount.Left;
        }

        /// <summary>
        /// Gets extra grid placeholders count after list items
        /// </summary>
        /// <param name="verticalDirection"><see langword="true"/> for vertical direction, <see langword="false"/> for horizontal</param>
        /// <returns>Count placeholders after list items</returns>
        private int GetFollowingPlaceholdersCount(bool verticalDirection)
        {
            return verticalDirection ? this.PlaceholdersCount.Bottom : this.PlaceholdersCount.Right;
        }

        /// <summary>
        /// Checks if logical row or column index is index of inner placeholder
        /// </summary>
        /// <param name="index">Row or column index</param>
        /// <param name="n">Rows or columns count</param>
        /// <param name="isVertical"><see langword="true"/> for rows and<see langword="false"/> for columns</param>
        /// <returns>Value indicates whether index is index of inner placeholders</returns>
        private bool IsInnerPlaceholderIndex(int index, int n, bool isVertical)
        {
            if (this.IsOuterPlaceholderIndex(index, n, isVertical))
            {
                return false;
            }

            int beforePlaceholders = this.GetBeforePlaceholdersCount(isVertical);

            // Content starts at an item cell just after the leading placeholders, so odd offsets
            // from there are gaps between items.
            return (index - beforePlaceholders) % 2 == 1;
        }

        /// <summary>
        /// Check if index is index is outer placeholder
        /// </summary>
        /// <param name="index">Row or column index</param>
        /// <param name="n">Rows or columns count</param>
        /// <param name="isVertical"><see langword="true"/> for rows and<see langword="false"/> for columns</param>
        /// <returns>True if index is index of outer placeholders</returns>
        private bool IsOuterPlaceholderIndex(int index, int n, bool isVertical)
        {
            return this.IsOuterPlaceholderIndex(index, n, isVertical, out int distance);
        }

        /// <summary>
        /// Checks if index is index of outer placeholders
        /// </summary>
        /// <param name="index">Row or column index</param>
        /// <param name="n">Rows or columns count</param>
        /// <param name="isVertical"><see langword="true"/> for rows and<see langword="false"/> for columns</param>
        /// <param name="distance">Distance from outer border of list items content</param>
        /// <returns>Value indicates whether index is index of outer placeholders</returns>
        private bool IsOuterPlaceholderIndex(int index, int n, bool isVertical, out int distance)
        {
            return this.IsOuterPlaceholderIndex(index, n, isVertical, out distance, out bool isLast);
        }

        /// <summary>
        /// Checks if index is index of outer placeholders
        /// </summary>
        /// <param name="index">Row or column index</param>
        /// <param name="n">Rows or columns count</param>
        /// <param name="isVertical"><see langword="true"/> for rows and<see langword="false"/> for columns</param>
        /// <param name="distance">Distance from outer border of list items content</param>
        /// <param name="isLast">Extreme placeholder index</param>
        /// <returns>Value indicates whether index is index of outer placeholders</returns>
        private bool IsOuterPlaceholderIndex(int index, int n, bool isVertical, out int distance, out bool isLast)
        {
            distance = 0;
            isLast = false;

            int followinPlaceholders = this.GetFollowingPlaceholdersCount(isVertical);
            int beforePlaceholders = this.GetBeforePlaceholdersCount(isVertical);

            if (index < beforePlaceholders)
            {
                // Distance counts from the content edge: the placeholder next to the content has
                // distance 1 and index 0 has distance equal to the leading count. Content cells
                // and inner gaps have distance 0 and are not outer.
                distance = beforePlaceholders - index;
                isLast = index == 0;
            }
            else if (index > n - 1 - followinPlaceholders)
            {
                // With n = 9 and 2 trailing placeholders, index 7 gives distance 1 and index 8
                // gives distance 2. isLast is set for index 8.
                distance = index - (n - 1 - followinPlaceholders);
                isLast = index == n - 1;
            }

            return distance > 0;
        }

        /// <summary>
        /// Convers virtual grid row into real grid row
        /// </summary>
        /// <param name="index">Virtual grid row or column index</param>
        /// <param name="count">Virtual grid rows or column count</param>
        /// <param name="isVertical"><see langword="true"/> for rows and<see langword="false"/> for columns</param>
        /// <param name="shift">Shift of index needed for drag and drop operations</param>
        /// <param name="replacement">Value indicates placeholder dragged item can be replaced with</param>
        /// <returns>Real grid row or column index</returns>
        private int VirtualIndexToReal(int index, int count, bool isVertical, out int shift, out bool replacement)
        {
            replacement = false;
            int result;
            int beforePlaceholders = this.GetBeforePlaceholdersCount(isVertical);
            int followinPlaceholders = this.GetFollowingPlaceholdersCount(isVertical);
            if (index < beforePlaceholders)
            {
                // Leading outer placeholders always map to real index 0. The shift is how far the
                // placeholder sits before the content, so all items move that many steps to leave
                // room.
                shift = beforePlaceholders - index;
                result = 0;
            }
            else if (count - index - 1 < followinPlaceholders)
            {
                // Index falls in the trailing outer placeholders. rawIndex is the number of real
                // rows or columns; e.g. 11 virtual with 2 before and 2 after gives (11-2-2+1)/2 =
                // 4 real, and the first trailing placeholder maps to real index 4, one past the
                // last.
                int rawIndex = (count - beforePlaceholders - followinPlaceholders + 1) / 2;
                // Math.Max keeps the offset non-negative when rawIndex is zero. Each step further
                // into the trailing placeholders adds one real index, so a drop there lands
                // outside the current content and the grid grows.
                result = rawIndex + (index - beforePlaceholders - Math.Max(0, (rawIndex * 2) - 1));
                shift = 0;
            }
            else
            {
                // Inside the content area virtual indexes alternate item, gap, item. An odd offset
                // is an inner gap: shift 1 makes room by pushing later items along. An even offset
                // is an item cell, which may hold an item to swap.
                shift = (index - beforePlaceholders) % 2;
                replacement = shift == 0;
                // Rounds up, so gap 2k+1 maps to real index k+1. The dropped item takes the slot
                // after item k, and ShiftGrid moves items from that slot onward.
                result = (index - beforePlaceholders + 1) / 2;
            }

            return result;
        }

        /// <summary>
        /// Checks if grid cell contains item
        /// </summary>
        /// <param name="virtualRow">Virtual row index</param>
        /// <param name="virtualColumn">Virtual column index</param>
        /// <returns>Value indicates whether cell contains any item</returns>
        private bool ContainsItem(int virtualRow, int virtualColumn)
        {
            // ContainsItem checks pending positions as well, so a cell dropped on just now counts
            // as occupied before its container exists.
            int row = this.VirtualIndexToReal(virtualRow, this.placeholdersGrid.RowDefinitions.Count, true, out _, out _);
            int column = this.VirtualIndexToReal(virtualColumn, this.placeholdersGrid.ColumnDefinitions.Count, false, out _, out _);
            return this.pendingItems.Values.Any(p => p.Row == row && p.Column == column) || this.contentGrid.Children.Cast<FrameworkElement>().Any(child => GetRow(child) == row && GetColumn(child) == column);
        }

        /// <summary>
        /// Drop event handler
        /// </summary>
        /// <param name="sender">Element</param>
        /// <param name="e">Drag event arguments</param>
        private void OnDrop(object sender, DragEventArgs e)
        {
            FrameworkElement senderControl = sender as FrameworkElement;
            object item = e.Data.GetData(this.DataFormat);
            if (item == null || senderControl == null)
            {
                return;
            }

            int virtualRow = (int)senderControl.GetValue(Grid.RowProperty);
            int virtualColumn = (int)senderControl.GetValue(Grid.ColumnProperty);

            bool itemExists = this.Items.Contains(item);
            // An item already in the list is moved through its existing container, found by
            // DataContext. First throws if no container matches.
            FrameworkElement dragged = itemExists ? this.contentGrid.Children.Cast<ListBoxItem>().First(c => c.DataContext == item) : null;

            DependencyObject displacedChild = null;
            object displacedContext = null;
            int removedRow = 0;
            int removedColumn = 0;
            if (itemExists)
            {
                removedRow = GetRow(dragged);
                removedColumn = GetColumn(dragged);
            }

            int rowShift;
            int columnShift;
            bool replace;
            int targetRow = this.VirtualIndexToReal(virtualRow, this.placeholdersGrid.RowDefinitions.Count, true, out rowShift, out replace);

            bool replaceColumn;
            int targetColumn = this.VirtualIndexToReal(virtualColumn, this.placeholdersGrid.ColumnDefinitions.Count, false, out columnShift, out replaceColumn);

            // Handling displaced item by drag and drop operation
            if (replace && replaceColumn)
            {
                this.contentGrid.Children.Cast<FrameworkElement>().Where(child => child != null && GetRow(child) == targetRow && GetColumn(child) == targetColumn).ToList().ForEach(child =>
                {
                    displacedChild = child;
                    displacedContext = child.DataContext;
                });
            }

            if (itemExists)
            {
                SetColumn(dragged, targetColumn);
                SetRow(dragged, targetRow);
                dragged.BringIntoView();
            }
            else
            {
                GridPosition position = new GridPosition(targetRow, targetColumn);
                // A new item is kept as pending until the command adds it to the source and a
                // container is prepared. Add throws if the same object is dropped again while
                // still pending.
                this.pendingItems.Add(item, position);

                this.DefinePositionCommand?.Execute(new GridPositionChangedArgs(item, position));
                if (!this.Items.Contains(item))
                {
                    this.pendingItems.Remove(item);
                }
            }

            // When an existing item is moved onto an occupied cell the two swap places. Clearing
            // the context stops the displaced-item command, because nothing has left the grid.
            if (displacedChild != null && itemExists)
            {
                SetRow(displacedChild, removedRow);
                SetColumn(displacedChild, removedColumn);
                displacedContext = null;
            }

            // A drop on a gap or leading placeholder opens space before the items are renormalised
            // by the refresh below.
            if (rowShift > 0 || columnShift > 0)
            {
                this.ShiftGrid(rowShift, columnShift, targetRow, targetColumn, item);
            }

            if (displacedContext != null)
            {
                // The flag keeps OnItemsChanged from refreshing mid-drop if the handler removes
                // the displaced item from the source.
                this.displacedChildHandling = true;
                this.HandleDisplacedItemCommand?.Execute(displacedContext);
                this.displacedChildHandling = false;
            }

            this.RefreshVirtualGrid();
        }

        /// <summary>
        /// Shifts grid elements
        /// </summary>
        /// <param name="rowShift">Row shift value</param>
        /// <param name="columnShift">Column shift value</param>
        /// <param name="targetRow">Dragged item's target logical row</param>
        /// <param name="targetColumn">Dragged item's target logical column</param>
        /// <param name="data">Dragged item data</param>
        private void ShiftGrid(int rowShift, int columnShift, int targetRow, int targetColumn, object data)
        {
            foreach (object element in this.contentGrid.Children)
            {
                if (element is FrameworkElement frameworkElement && frameworkElement.DataContext != data)
                {
                    int row = GetRow(frameworkElement);
                    int column = GetColumn(frameworkElement);
                    // A row insert at the top edge shifts every item at or below it. Elsewhere it
                    // shifts only items in the target column, so other columns keep their rows.
                    // Columns follow the same rule with rows. The dropped item itself is skipped.
                    if (rowShift > 0 && (targetRow == 0 || column == targetColumn) && row >= targetRow)
                    {
                        SetRow(frameworkElement, row + rowShift);
                    }

                    if (columnShift > 0 && (targetColumn == 0 || row == targetRow) && column >= targetColumn)
                    {
                        SetColumn(frameworkElement, column + columnShift);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes grid and placeholders count
        /// </summary>
        /// <param name="raiseEvent">Value indicates whether <see cref="RefreshLayoutCommand"/> command should be called</param>
        private void RefreshVirtualGrid(bool raiseEvent = true)
        {
            this.layoutUpdated = false;
            int minColumn = int.MaxValue;
            int minRow = int.MaxValue;
            int maxColumn = 0;
            int maxRow = 0;

            // Pending items count as content even before their container exists, so the grid does
            // not collapse to empty between a drop and container generation.
            bool hasAnyItem = this.contentGrid.Children.Count > 0 || this.pendingItems.Count > 0;

            // Items still in pendingItems are left out here, since their container Row/Column may
            // not yet hold the position chosen at drop. They are counted from the stored position
            // in the loop below.
            foreach (FrameworkElement element in this.contentGrid.Children.Cast<FrameworkElement>().Where(e => !this.pendingItems.ContainsKey(e.DataContext)))
            {
                int row = GetRow(element);
                int column = GetColumn(element);

                minColumn = Math.Min(minColumn, column);
                maxColumn = Math.Max(maxColumn, column);
                minRow = Math.Min(minRow, row);
                maxRow = Math.Max(maxRow, row);
            }

            foreach (GridPosition position in this.pendingItems.Values)
            {
                minColumn = Math.Min(minColumn, position.Column);
                maxColumn = Math.Max(maxColumn, position.Column);
                minRow = Math.Min(minRow, position.Row);
                maxRow = Math.Max(maxRow, position.Row);
            }

            int newRowsCount = hasAnyItem ? maxRow - minRow + 1 : 0;
            int newColumnsCount = hasAnyItem ? maxColumn - minColumn + 1 : 0;

            if (newRowsCount != this.RowsCount)
            {
                this.RowsCount = newRowsCount;
                this.layoutUpdated = true;
            }

            if (newColumnsCount != this.ColumnsCount)
            {
                this.ColumnsCount = newColumnsCount;
                this.layoutUpdated = true;
            }

            // Normalises coordinates so the top-left item sits at real 0,0 after moves or removals
            // have left empty leading rows or columns. minRow/minColumn stay at int.MaxValue only
            // when there are no items, and hasAnyItem guards against that.
            int rowShift = hasAnyItem ? minRow : 0;
            int columnShift = hasAnyItem ? minColumn : 0;
            if (rowShift > 0 || columnShift > 0)
            {
                this.layoutUpdated = true;
                foreach (FrameworkElement child in this.contentGrid.Children.Cast<FrameworkElement>())
                {
                    if (child != null)
                    {
                        SetRow(child, GetRow(child) - rowShift);
                        SetColumn(child, GetColumn(child) - columnShift);
                    }
                }
            }

            this.AdjustVirtualGrid();
            if (raiseEvent)
            {
                // The argument tells the handler whether the row/column counts or the item
                // positions changed in this pass.
                this.RefreshLayoutCommand?.Execute(this.layoutUpdated);
            }
        }

        /// <summary>
        /// Adjusts placeholders count
        /// </summary>
        private void AdjustVirtualGrid()
        {
            // Each real column takes one virtual cell, with one gap between neighbours, plus the
            // outer placeholders. E.g. 3 columns with 1 left and 1 right gives 1+1+6-1 = 7. An
            // empty grid keeps a single cell so one drop target remains.
            int columnsCount = this.ColumnsCount == 0 ? 1 : this.PlaceholdersCount.Left + this.PlaceholdersCount.Right + (this.ColumnsCount * 2) - 1;
            int rowsCount = this.RowsCount == 0 ? 1 : this.PlaceholdersCount.Top + this.PlaceholdersCount.Bottom + (this.RowsCount * 2) - 1;
            int currentColumnsCount = this.placeholdersGrid.ColumnDefinitions.Count;
            int currentRowsCount = this.placeholdersGrid.RowDefinitions.Count;

            if (currentColumnsCount < columnsCount)
            {
                this.AppendVirtualColumns(columnsCount - currentColumnsCount);
            }

            if (currentRowsCount < rowsCount)
            {
                this.AppendVirtualRows(rowsCount - currentRowsCount);
            }

            if (currentColumnsCount > columnsCount || currentRowsCount > rowsCount)
            {
                List<FrameworkElement> elementsToRemove = new List<FrameworkElement>();

                foreach (object el in this.placeholdersGrid.Children)
                {
                    if (el is FrameworkElement element)
                    {
                        // Placeholders outside the new bounds are removed first, then the
                        // definitions are trimmed from the end.
                        if ((int)element.GetValue(Grid.RowProperty) >= rowsCount || (int)element.GetValue(Grid.ColumnProperty) >= columnsCount)
                        {
                            elementsToRemove.Add(element);
                        }
                    }
                }

                elementsToRemove.ForEach(this.placeholdersGrid.Children.Remove);

                // Both grids keep the same number of definitions so content and placeholders line
                // up cell for cell.
                while (columnsCount < this.placeholdersGrid.ColumnDefinitions.Count)
                {
                    this.placeholdersGrid.ColumnDefinitions.RemoveAt(this.placeholdersGrid.ColumnDefinitions.Count - 1);
                    this.contentGrid.ColumnDefinitions.RemoveAt(this.contentGrid.ColumnDefinitions.Count - 1);
                }

                while (rowsCount < this.placeholdersGrid.RowDefinitions.Count)
                {
                    this.placeholdersGrid.RowDefinitions.RemoveAt(this.placeholdersGrid.RowDefinitions.Count - 1);
                    this.contentGrid.RowDefinitions.RemoveAt(this.contentGrid.RowDefinitions.Count - 1);
                }
            }

            this.UpdateSizes();
        }

        /// <summary>
        /// Append grid columns
        /// </summary>
        /// <param name="n">Columns count</param>
        private void AppendVirtualColumns(int n)
        {
            for (int i = 0; i < n; i++)
            {
                this.placeholdersGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.contentGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            int last = this.placeholdersGrid.ColumnDefinitions.Count - 1;
            // New columns are added at the end, so each existing row gets placeholders in the last
            // n columns.
            for (int i = 0; i < this.placeholdersGrid.RowDefinitions.Count; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    this.placeholdersGrid.Children.Add(this.GetPlaceholder(i, last - j));
                }
            }
        }

        /// <summary>
        /// Append grid rows
        /// </summary>
        /// <param name="n">Rows count</param>
        private void AppendVirtualRows(int n)
        {
            for (int i = 0; i < n; i++)
            {
                this.placeholdersGrid.RowDefinitions.Add(new RowDefinition());
                this.contentGrid.RowDefinitions.Add(new RowDefinition());
            }

            int last = this.placeholdersGrid.RowDefinitions.Count - 1;
            // New rows are added at the end, so each column gets placeholders in the last n rows,
            // including any columns just added.
            for (int i = 0; i < this.placeholdersGrid.ColumnDefinitions.Count; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    this.placeholdersGrid.Children.Add(this.GetPlaceholder(last - j, i));
                }
            }
        }

        /// <summary>
        /// Updates grid cells size
        /// </summary>
        private void UpdateSizes()
        {
            int rows = this.placeholdersGrid.RowDefinitions.Count;
            int columns = this.placeholdersGrid.ColumnDefinitions.Count;

            // Placeholder visibility is worked out before the row and column lengths, and both use
            // the current counts.
            this.ResizePlaceholders();

            for (int row = 0; row < rows; row++)
            {
                // The distance to the max decides how many outer placeholders keep full size
                // before the rest collapse. The item size includes padding on both sides.
                GridLength length = this.GetLength(row, rows, this.MaxRowsCount - this.RowsCount, this.ItemHeight + this.ItemPadding.Top + this.ItemPadding.Bottom, true, out double minLength);
                this.contentGrid.RowDefinitions[row].Height = length;
                this.placeholdersGrid.RowDefinitions[row].Height = length;
                this.contentGrid.RowDefinitions[row].MinHeight = minLength;
                this.placeholdersGrid.RowDefinitions[row].MinHeight = minLength;
            }

            for (int column = 0; column < columns; column++)
            {
                GridLength length = this.GetLength(column, columns, this.MaxColumnsCount - this.ColumnsCount, this.ItemWidth + this.ItemPadding.Left + this.ItemPadding.Right, false, out double minLength);
                this.contentGrid.ColumnDefinitions[column].Width = length;
                this.placeholdersGrid.ColumnDefinitions[column].Width = length;
                this.contentGrid.ColumnDefinitions[column].MinWidth = minLength;
                this.placeholdersGrid.ColumnDefinitions[column].MinWidth = minLength;
            }
        }

        /// <summary>
        /// Gets length of grid cell
        /// </summary>
        /// <param name="index">Index of cell</param>
        /// <param name="n">Number of cells</param>
        /// <param name="distanceToMax">Distance rows or columns to their maximal count</param>
        /// <param name="itemSize">Size of grid item's</param>
        /// <param name="isVertical"><see langword="true"/> for rows and <see langword="false"/> for columns</param>
        /// <param name="minLength">Minimum length value</param>
        /// <returns>Grid length</returns>
        private GridLength GetLength(int index, int n, int distanceToMax, double itemSize, bool isVertical, out double minLength)
        {
            minLength = 0;
            GridLength result;
            if (n == 1)
            {
                // A single-cell grid is the empty state or a lone item. Item size is used only
                // when items exist; otherwise the cell fills the control.
                result = this.HasItems ? new GridLength(itemSize) : new GridLength(1, GridUnitType.Star);
            }
            else if (this.IsOuterPlaceholderIndex(index, n, isVertical, out int distance, out bool isLast))
            {
                // In order: the placeholder at the remaining-growth distance, or the very last
                // one, takes the remaining space (star). Closer ones get full item size. Beyond
                // the allowed growth, distance 2 and up collapses to 0. Distance 1 that falls past
                // the limit becomes star.
                result = distance == distanceToMax || isLast ? new GridLength(1, GridUnitType.Star) : distance < distanceToMax ? new GridLength(itemSize) : distance > 1 ? new GridLength(0) : new GridLength(1, GridUnitType.Star);

                // Gives the outer placeholder at this distance an item-sized minimum, so one drop
                // cell stays visible even when star sizing would shrink it. The distance is capped
                // by the trailing count.
                if (distance == Math.Min(distanceToMax, this.GetFollowingPlaceholdersCount(isVertical)))
                {
                    minLength = itemSize;
                }
            }
            else if (this.IsInnerPlaceholderIndex(index, n, isVertical))
            {
                result = new GridLength(this.InnerPlaceholderLength);
            }
            else
            {
                result = new GridLength(itemSize);
            }

            return result;
        }

        /// <summary>
        /// Resizes grid placeholders
        /// </summary>
        private void ResizePlaceholders()
        {
            int rows = this.placeholdersGrid.RowDefinitions.Count;
            int columns = this.placeholdersGrid.ColumnDefinitions.Count;

            foreach (FlexibleGridItemPlaceholder placeholder in this.placeholdersGrid.Children.OfType<FlexibleGridItemPlaceholder>())
            {
                int row = (int)placeholder.GetValue(Grid.RowProperty);
                int column = (int)placeholder.GetValue(Grid.ColumnProperty);

                bool isOuterRow = this.IsOuterPlaceholderIndex(row, rows, true, out int outRowDistance);
                bool isOuterColumn = this.IsOuterPlaceholderIndex(column, columns, false, out int outColumnDistance);
                bool isInnerRow = this.IsInnerPlaceholderIndex(row, rows, true);
                bool isInnerColumn = this.IsInnerPlaceholderIndex(column, columns, false);
                bool ignorePlaceholder = false;
                placeholder.IsIntermediateColumn = isInnerColumn;
                placeholder.IsIntermediateRow = isInnerRow;

                if (!isOuterRow && !isOuterColumn)
                {
                    // Crossings of a row gap and a column gap are never drop targets.
                    if (isInnerRow && isInnerColumn)
                    {
                        ignorePlaceholder = true;
                    }
                    else
                    {
                        // A row gap is only a drop target between two items in the same column. It
                        // is hidden when the row limit is reached, since inserting would add a
                        // row.
                        if (isInnerRow && (this.MaxRowsCount == this.RowsCount || !this.ContainsItem(row - 1, column) || !this.ContainsItem(row + 1, column)))
                        {
                            ignorePlaceholder = true;
                        }

                        if (isInnerColumn && (this.MaxColumnsCount == this.ColumnsCount || !this.ContainsItem(row, column - 1) || !this.ContainsItem(row, column + 1)))
                        {
                            ignorePlaceholder = true;
                        }
                    }
                }
                else if ((isOuterColumn && isInnerRow) || (isOuterRow && isInnerColumn) ||
                    (isOuterRow && this.MaxRowsCount != 0 && outRowDistance > this.MaxRowsCount - this.RowsCount) ||
                    (isOuterColumn && this.MaxColumnsCount != 0 && outColumnDistance > this.MaxColumnsCount - this.ColumnsCount))
                {
                    ignorePlaceholder = true;
                }

                if (ignorePlaceholder)
                {
                    // Zero size hides the placeholder without removing it, so the cell layout and
                    // the Grid indexes stay stable.
                    placeholder.Height = 0;
                    placeholder.Width = 0;
                }
                else
                {
                    // NaN restores automatic sizing from the row and column definitions.
                    placeholder.Height = double.NaN;
                    placeholder.Width = double.NaN;
                    this.AlignPlaceholder(placeholder, row, column, rows, columns, outRowDistance, outColumnDistance);
                }
            }
        }

        private void AlignPlaceholder(FlexibleGridItemPlaceholder placeholder, int rowIndex, int columnIndex, int rows, int columns, int outRowDistance, int outColumnDistance)
        {
            int beforeColumns = this.GetBeforePlaceholdersCount(false);
            int followingColumns = this.GetFollowingPlaceholdersCount(false);
            int beforeRows = this.GetBeforePlaceholdersCount(true);
            int followingRows = this.GetFollowingPlaceholdersCount(true);

            // The placeholder nearest the content on the leading side aligns toward the content
            // (right), on the trailing side left, so its hint touches the items. A single column
            // centres. Other placeholders stretch.
            placeholder.HorizontalContentAlignment = columnIndex == beforeColumns - outColumnDistance ? columns == 1 ? HorizontalAlignment.Center : HorizontalAlignment.Right : columnIndex + 1 == columns - followingColumns + outColumnDistance ? HorizontalAlignment.Left : HorizontalAlignment.Stretch;
            placeholder.VerticalContentAlignment = rowIndex == beforeRows - outRowDistance ? rows == 1 ? System.Windows.VerticalAlignment.Center : System.Windows.VerticalAlignment.Bottom : rowIndex + 1 == rows - followingRows + outRowDistance ? System.Windows.VerticalAlignment.Top : System.Windows.VerticalAlignment.Stretch;
        }
    }
}
