/*
 * Implements its own pixel-based scrolling and container virtualization on top of the stack panel.
 * Each measure estimates every item's height, sums the heights into the scroll extent, picks the
 * first and last items overlapping the viewport, realizes and measures containers for that range,
 * and queues other children in _cleanupQueue; arrange stacks the in-range children from the first
 * item's offset. A background task drains the queue and runs each removal on the UI dispatcher;
 * the queue is shared under _cleanupSync, and reused or already removed containers are marked
 * Skip. The root NavigateToChild property of a tree view service is watched to scroll a node into
 * view, waiting for an Add if the node is not yet an item.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class ModelVirtualizingPanel : VirtualizingStackPanel, IScrollInfo
    {
        /// <summary>
        /// Optional measurer that EstimateItemSize asks for items without a realized container; its
        /// results are cached per item.
        /// </summary>
        public static readonly DependencyProperty ViewMeasurerProperty =
            DependencyProperty.Register("ViewMeasurer", typeof(IModelTreeViewMeasurer), typeof(ModelVirtualizingPanel));

        /// <summary>
        /// Setting an ITreeViewService moves the NavigateToChild subscription from the old service
        /// to the new one through ServiceChanged; values of other types subscribe nothing.
        /// </summary>
        public static readonly DependencyProperty ServiceProperty =
            DependencyProperty.Register("Service", typeof(object), typeof(ModelVirtualizingPanel), new PropertyMetadata(null, ServiceChanged));

        /// <summary>
        /// The scroll distance of one line up, down, left or right
        /// </summary>
        private const double LineHeight = 50.0;
        
        /// <summary>
        /// The scroll distance of one mouse wheel step
        /// </summary>
        private const double WheelHeight = 50.0;
        
        /// <summary>
        /// Dispatcher of the constructing thread; InvokeInUIContext compares the current dispatcher
        /// against it to run a removal inline or marshal it back from the background task.
        /// </summary>
        private readonly Dispatcher _uiDispatcher;
        
        /// <summary>
        /// Fallback for items with no container, no cached size and no ViewMeasurer; it is not
        /// cached, so a measurer set later is still asked.
        /// </summary>
        private readonly Size _defaultItemSize = new Size(50.0, 50.0);
        /// <summary>
        /// Children waiting for background removal, with their state; the UI thread and the cleanup
        /// task both touch it, always inside _cleanupSync.
        /// </summary>
        private readonly Dictionary<FrameworkElement, CleanupState> _cleanupQueue = new Dictionary<FrameworkElement, CleanupState>();
        private readonly object _cleanupSync = new object();
        /// <summary>
        /// Keyed by item object; filled from ViewMeasurer results and from a container's desired
        /// size just before it is cleaned up, and cleared on a collection Reset.
        /// </summary>
        private Dictionary<object, Size> _sizesCache = new Dictionary<object, Size>();

        /// <summary>
        /// Switched between 0 and 1 with Interlocked so only one Cleaning loop runs at a time.
        /// </summary>
        private int _isCleaning;
        private double _extentWidth;
        private double _extentHeight;
        private double _viewportWidth;
        private double _viewportHeight;
        private double _verticalOffset;
        private double _horizontalOffset;
        private Size _totalSize;
        /// <summary>
        /// Visible range set by GetTotalItemsSize, -1 when there are no items;
        /// _firstVisibleItemOffset is that item's top relative to the viewport top, zero or
        /// negative, so the first item can start partly scrolled off.
        /// </summary>
        private int _firstVisibleItemIndex = -1;
        private int _lastVisibleItemIndex = -1;
        private double _firstVisibleItemOffset = -1;
        /// <summary>
        /// Node requested through NavigateToChild before it was among the items; OnItemsChanged
        /// scrolls to it when an Add brings it in.
        /// </summary>
        private object _bringIntoViewNewItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelVirtualizingPanel"/> class.
        /// </summary>
        public ModelVirtualizingPanel()
        {
            _uiDispatcher = Dispatcher.CurrentDispatcher;
        }

        public IModelTreeViewMeasurer ViewMeasurer
        {
            get { return (IModelTreeViewMeasurer)GetValue(ViewMeasurerProperty); }
            set { SetValue(ViewMeasurerProperty, value); }
        }

        public object Service
        {
            get { return GetValue(ServiceProperty); }
            set { SetValue(ServiceProperty, value); }
        }

        /// <summary>
        /// InternalChildren is read only for its side effect of setting up the generator while
        /// ItemContainerGenerator is still null.
        /// </summary>
        public IItemContainerGenerator Generator
        {
            get
            {
                if (this.ItemContainerGenerator == null)
                {
                    // Force the Children Enumerator creation
                    var _ = InternalChildren;
                }

                return ItemContainerGenerator;
            }
        }

        #region IScrollInfo members

        bool IScrollInfo.CanVerticallyScroll { get; set; }

        bool IScrollInfo.CanHorizontallyScroll { get; set; }

        double IScrollInfo.ExtentWidth
        {
            get { return _extentWidth; }
        }

        double IScrollInfo.ExtentHeight
        {
            get { return _extentHeight; }
        }

        double IScrollInfo.ViewportWidth
        {
            get { return _viewportWidth; }
        }

        double IScrollInfo.ViewportHeight
        {
            get { return _viewportHeight; }
        }

        double IScrollInfo.HorizontalOffset
        {
            get { return _horizontalOffset; }
        }

        double IScrollInfo.VerticalOffset
        {
            get { return _verticalOffset; }
        }

        /// <summary>
        /// Set by the hosting ScrollViewer; InvalidateScrollInfo tells it to refresh its scroll
        /// bars after offsets or extents change.
        /// </summary>
        ScrollViewer IScrollInfo.ScrollOwner { get; set; }

        /// <summary>
        /// Line and wheel steps use the 50-pixel constants and page steps one viewport; every one
        /// goes through the Set*ScrollOffset helpers, which clamp and then notify the scroll owner.
        /// </summary>
        void IScrollInfo.LineDown()
        {
            SetVerticalScrollOffset(_verticalOffset + LineHeight);
        }

        void IScrollInfo.LineLeft()
        {
            SetHorizontalScrollOffset(_horizontalOffset - LineHeight);
        }

        void IScrollInfo.LineRight()
        {
            SetHorizontalScrollOffset(_horizontalOffset + LineHeight);
        }

        void IScrollInfo.LineUp()
        {
            SetVerticalScrollOffset(_verticalOffset - LineHeight);
        }

        Rect IScrollInfo.MakeVisible(Visual visual, Rect rectangle)
        {
            ArgumentChecker.ThrowIfNullFast(visual);

            var xOffset = _verticalOffset;

            Visual ancestor = this;
            // The rectangle's top-left is mapped into panel coordinates, so a negative top means
            // it lies above the viewport and the offset moves up by that amount.
            var item = visual.TransformToAncestor(ancestor).Transform(rectangle.Location);
            var top = item.Y;
            // Overhang below the viewport bottom; if positive, the offset moves down just enough
            // to show the lower edge. Example: offset 100, viewport 400, top 380, height 50 give
            // overhang 30 and offset 130.
            var bottom = top + rectangle.Height - _viewportHeight;
            if (xOffset + top < _verticalOffset)
            {
                SetVerticalScrollOffset(xOffset + top);
            }
            else if (xOffset + bottom > _verticalOffset)
            {
                SetVerticalScrollOffset(xOffset + bottom);
            }

            return rectangle;
        }

        void IScrollInfo.MouseWheelDown()
        {
            SetVerticalScrollOffset(_verticalOffset + WheelHeight);
        }

        void IScrollInfo.MouseWheelLeft()
        {
            SetHorizontalScrollOffset(_horizontalOffset - WheelHeight);
        }

        void IScrollInfo.MouseWheelRight()
        {
            SetHorizontalScrollOffset(_horizontalOffset + WheelHeight);
        }

        void IScrollInfo.MouseWheelUp()
        {
            SetVerticalScrollOffset(_verticalOffset - WheelHeight);
        }

        void IScrollInfo.PageDown()
        {
            SetVerticalScrollOffset(_verticalOffset + _viewportHeight);
        }

        void IScrollInfo.PageLeft()
        {
            SetHorizontalScrollOffset(_horizontalOffset - _viewportWidth);
        }

        void IScrollInfo.PageRight()
        {
            SetHorizontalScrollOffset(_horizontalOffset + _viewportWidth);
        }

        void IScrollInfo.PageUp()
        {
            SetVerticalScrollOffset(_verticalOffset - _viewportHeight);
        }

        /// <summary>
        /// Clamps to the range 0 to extent minus viewport, upper bound first, so content narrower
        /// than the viewport ends at 0; measure is invalidated only on a real change because it
        /// recomputes the visible range.
        /// </summary>
        void IScrollInfo.SetHorizontalOffset(double offset)
        {
            if (offset > _extentWidth - _viewportWidth)
                offset = _extentWidth - _viewportWidth;
            if (offset < 0)
                offset = 0;

            if (offset != _horizontalOffset)
            {
                _horizontalOffset = offset;
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Same clamp vertically: extent 300 with viewport 400 makes the upper bound -100, which
        /// the lower bound then turns into 0.
        /// </summary>
        void IScrollInfo.SetVerticalOffset(double offset)
        {
            if (offset > _extentHeight - _viewportHeight)
                offset = _extentHeight - _viewportHeight;
            if (offset < 0)
                offset = 0;

            if (offset != _verticalOffset)
            {
                _verticalOffset = offset;
                this.InvalidateMeasure();
            }
        }

        #endregion

        protected override Size MeasureOverride(Size constraint)
        {
            // The viewport size is stored before GetTotalItemsSize because the visible range it
            // computes depends on the viewport height.
            _viewportHeight = constraint.Height;
            _viewportWidth = constraint.Width;

            _totalSize = GetTotalItemsSize();

            UpdateScrollInfo(constraint, _totalSize);

            // Generation and cleanup both use the range just computed; cleanup only queues
            // children, and the actual removal happens later on the UI dispatcher.
            GenerateChildren(_firstVisibleItemIndex, _lastVisibleItemIndex);

            CleanUpChildren(_firstVisibleItemIndex, _lastVisibleItemIndex);

            // The panel always claims the full available size.
            return constraint;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (InternalChildren.Count == 0)
                return arrangeSize;

            // Relies on InternalChildren being in item order, which GenerateChildren keeps by
            // inserting each container at its generator position.
            var yPosition = _firstVisibleItemOffset;

            for (int i = 0; i < InternalChildren.Count; i++)
            {
                var child = InternalChildren[i];

                if (IsInvisibleChild(child))
                {
                    // Children outside the range are still waiting for background removal; an
                    // empty rect keeps them from showing.
                    child.Arrange(new Rect());
                }
                else
                {
                    var childHeight = child.DesiredSize.Height;

                    // With horizontal scrolling every child gets the full extent width and is
                    // shifted left by the offset; otherwise it fills the panel width.
                    var x = ((IScrollInfo)this).CanHorizontallyScroll ? -_horizontalOffset : 0;
                    var width = ((IScrollInfo)this).CanHorizontallyScroll ? _extentWidth : arrangeSize.Width;
                    var rect = new Rect(x, yPosition, width, childHeight);

                    child.Arrange(rect);

                    yPosition += childHeight;
                }
            }

            return arrangeSize;
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            ArgumentChecker.ThrowIfNullFast(args);

            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:

                    // Realized containers of the affected items are marked Skip so the background
                    // cleaner will not remove them a second time, then removed here directly.
                    if (args.ItemUICount > 0)
                    {
                        lock (_cleanupSync)
                        {
                            for (var i = args.Position.Index; i < args.Position.Index + args.ItemUICount; i++)
                            {
                                var child = InternalChildren[i] as FrameworkElement;
                                if (_cleanupQueue.TryGetValue(child, out var state) && state != CleanupState.Skip)
                                {
                                    _cleanupQueue[child] = CleanupState.Skip;
                                }
                            }

                            RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Sizes are keyed by item, so a Reset drops them all.
                    _sizesCache.Clear();

                    break;
                case NotifyCollectionChangedAction.Add:
                    // Item index of the first added item; the added range is scanned for a pending
                    // NavigateToChild target.
                    var childIndex = Generator.IndexFromGeneratorPosition(args.Position);
                    var itemListItems = ItemsControl.GetItemsOwner(this).Items;
                    for (int i = childIndex; i < childIndex + args.ItemCount; i++)
                    {
                        if (_bringIntoViewNewItem != null)
                        {
                            if (itemListItems[i] == _bringIntoViewNewItem)
                            {
                                BringItemIntoView(_bringIntoViewNewItem);
                                _bringIntoViewNewItem = null;
                                break;
                            }
                        }
                    }
                    
                    break;
            }
            // Every change, including actions not handled above, forces a new measure to recompute
            // the extent and the visible range.
            InvalidateMeasure();
        }

        /// <summary>
        /// Scrolls so the item's estimated top sits at the viewport top, subject to clamping;
        /// negative indexes are ignored.
        /// </summary>
        protected override void BringIndexIntoView(int index)
        {
            if (index < 0)
            {
                return;
            }

            SetVerticalScrollOffset(GetItemOffset(index));
        }

        /// <summary>
        /// Handles the Service change event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The event arguments.</param>
        private static void ServiceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Moves the subscriptions from the old service to the new one; a value that is not an
            // ITreeViewService is skipped on either side.
            var thisControl = sender as ModelVirtualizingPanel;
            if (args.OldValue is ITreeViewService oldTreeViewService)
            {
                thisControl.UnsubscribeRootChanges(oldTreeViewService);
            }

            if (args.NewValue is ITreeViewService newTreeViewService)
            {
                thisControl.SubscribeRootChanges(newTreeViewService);
            }
        }

        private void SubscribeRootChanges(ITreeViewService service)
        {
            service.Root.PropertyBag.PropertyChanged += RootNodePropertyChanged;
            ((ITreeViewService)service).Disposing += Service_Disposing;
        }

        private void UnsubscribeRootChanges(ITreeViewService service)
        {
            service.Root.PropertyBag.PropertyChanged -= RootNodePropertyChanged;
            ((ITreeViewService)service).Disposing -= Service_Disposing;
        }

        /// <summary>
        /// Detaches from whatever Service currently holds once that service starts disposing.
        /// </summary>
        private void Service_Disposing(object sender, EventArgs e)
        {
            UnsubscribeRootChanges((ITreeViewService)Service);
        }

        /// <summary>
        /// Roots the node changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void RootNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = "NavigateToChild";
            if (e.PropertyName == propertyName)
            {
                // Two hops: the root's NavigateToChild gives a parent node, and that node's own
                // NavigateToChild gives the node to show.
                var parentNode = ((ITreeViewService)Service).Root.PropertyBag
                    .GetProperty<Node>(propertyName);
                if (parentNode != null)
                {
                    // A newer request replaces any pending one.
                    _bringIntoViewNewItem = null;

                    var node = parentNode.PropertyBag.GetProperty<Node>(propertyName);
                    var itemsControl = ItemsControl.GetItemsOwner(this);
                    var itemList = itemsControl.Items;
                    var indexOf = itemList.IndexOf(node);
                    // If the node is already an item, the offset is set and a measure is queued;
                    // otherwise it is remembered until an Add brings it in.
                    if (itemList.Contains(node))
                    {
                        BringItemIntoView(node);
                        InvalidateMeasure();
                    }
                    else
                    {
                        _bringIntoViewNewItem = node;
                    }
                }
            }
        }

        private void BringItemIntoView(object item)
        {
            var itemsControl = ItemsControl.GetItemsOwner(this);
            var childIndex = itemsControl.Items.IndexOf(item);
            if (childIndex < 0)
            {
                return;
            }

            // Scrolls only when the item is outside the current visible range; the offset is
            // written directly, without clamping or notifying ScrollOwner, leaving both to the
            // next measure pass.
            if (childIndex < _firstVisibleItemIndex || childIndex > _lastVisibleItemIndex)
            {
                _verticalOffset = GetItemOffset(childIndex);
            }
        }

        /// <summary>
        /// Sums the estimated heights of the items before index; an index past the end gives the
        /// total height. Example: heights 50, 80, 50 and index 2 give 130.
        /// </summary>
        private double GetItemOffset(int index)
        {
            var itemCollection = ItemsControl.GetItemsOwner(this).Items;
            double yPosition = 0.0;
            for (int i = 0; i < index && i < itemCollection.Count; i++)
            {
                yPosition += EstimateItemSize(itemCollection.GetItemAt(i)).Height;
            }

            return yPosition;
        }

        /// <summary>
        /// Maps the container to its item index and tests that index against the range from the
        /// last measure.
        /// </summary>
        private bool IsInvisibleChild(UIElement child)
        {
            var childGenerator = Generator.GetItemContainerGeneratorForPanel(this);
            var index = childGenerator.IndexFromContainer(child);
            return index < _firstVisibleItemIndex || index > _lastVisibleItemIndex;
        }

        /// <summary>
        /// Clamps through the IScrollInfo setter, then asks the scroll owner to refresh its bars.
        /// </summary>
        private void SetVerticalScrollOffset(double offset)
        {
            ((IScrollInfo)this).SetVerticalOffset(offset);
            InvalidateScrollInfo();
        }

        private void SetHorizontalScrollOffset(double offset)
        {
            ((IScrollInfo)this).SetHorizontalOffset(offset);
            InvalidateScrollInfo();
        }

        private void UpdateScrollInfo(Size newScrollViewport, Size totalItemsSize)
        {
            // Without horizontal scrolling the extent width equals the viewport width, which pins
            // the horizontal offset to 0.
            _extentWidth = ((IScrollInfo)this).CanHorizontallyScroll ? totalItemsSize.Width : newScrollViewport.Width;
            _extentHeight = totalItemsSize.Height;
            _viewportHeight = newScrollViewport.Height;
            _viewportWidth = newScrollViewport.Width;

            var maxVerticalOffset = _extentHeight - _viewportHeight;
            // Max is applied after Min, so a negative bound from content shorter than the viewport
            // still yields 0.
            _verticalOffset = Math.Max(0, Math.Min(_verticalOffset, maxVerticalOffset));

            var maxHorizontalOffset = _extentWidth - _viewportWidth;
            _horizontalOffset = Math.Max(0, Math.Min(_horizontalOffset, maxHorizontalOffset));

            InvalidateScrollInfo();
        }

        private void InvalidateScrollInfo()
        {
            var scrollOwner = ((IScrollInfo)this).ScrollOwner;
            if (scrollOwner != null)
            {
                scrollOwner.InvalidateScrollInfo();
            }
        }

        /// <summary>
        /// Gets the size of the all items.
        /// </summary>
        /// <returns>The total size of all items</returns>
        private Size GetTotalItemsSize()
        {
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            double yPosition = 0.0;
            double width = 0.0;
            // Reset on each pass; with no items the range stays -1 to -1 and GenerateChildren
            // realizes nothing.
            _firstVisibleItemIndex = -1;
            _lastVisibleItemIndex = -1;
            _firstVisibleItemOffset = 0.0;

            if (itemsControl != null && itemsControl.Items.Count > 0)
            {
                Size[] itemSizes = new Size[itemsControl.Items.Count];

                // Each item's estimated size is stored in itemSizes at its collection index; the
                // heights are summed and the widest width is kept.
                foreach (var item in itemsControl.Items)
                {
                    var itemSize = EstimateItemSize(item);
                    int itemIndex = itemsControl.Items.IndexOf(item);
                    itemSizes[itemIndex] = itemSize;
                    yPosition += itemSize.Height;
                    width = Math.Max(width, itemSize.Width);
                }

                var maxVerticalOffset = Math.Max(0, yPosition - _viewportHeight);
                // Only the upper bound is applied here, so the visible range is never searched
                // past the end of the content.
                _verticalOffset = Math.Min(_verticalOffset, maxVerticalOffset);

                var visibleAreaStart = _verticalOffset;
                // Capping the end at the total height lets the last item qualify when the content
                // is shorter than the viewport.
                var visibleAreaEnd = Math.Min(_verticalOffset + _viewportHeight, yPosition);

                double currentItemStart = 0;
                // The scan stops once the last visible item is found. Example: ten items of height
                // 50, viewport 120, offset 70: item 1 spans 50 to 100 and becomes first with
                // offset -20, and the end 190 falls in item 3, which becomes last.
                for (var itemIndex = 0; itemIndex < itemSizes.Length && _lastVisibleItemIndex == -1; itemIndex++)
                {
                    var currentItem = itemSizes[itemIndex];
                    var currentVerticalOffset = currentItem.Height;

                    // The start test is inclusive at the item top only, so an item ending exactly
                    // at the viewport top is not taken as first.
                    if (currentItemStart <= visibleAreaStart && currentItemStart + currentVerticalOffset > visibleAreaStart)
                    {
                        _firstVisibleItemIndex = itemIndex;
                        _firstVisibleItemOffset = currentItemStart - visibleAreaStart;
                    }

                    // Here the end test is inclusive at the item bottom, so an item ending exactly
                    // at the viewport bottom is the last one.
                    if (currentItemStart < visibleAreaEnd && currentItemStart + currentVerticalOffset >= visibleAreaEnd)
                    {
                        _lastVisibleItemIndex = itemIndex;
                    }

                    currentItemStart += currentVerticalOffset;
                }
            }

            return new Size(width, yPosition);
        }

        /// <summary>
        /// Estimates the size of the item.
        /// </summary>
        /// <param name="item">The item to estimate.</param>
        /// <returns>Estimated size of the item.</returns>
        private Size EstimateItemSize(object item)
        {
            ItemContainerGenerator containerGenerator = Generator.GetItemContainerGeneratorForPanel(this);
            if (containerGenerator != null)
            {
                // A realized container's desired size wins; InvalidateMeasure only schedules a new
                // measure, so the value read comes from the previous pass.
                var fe = containerGenerator.ContainerFromItem(item) as FrameworkElement;
                if (fe != null)
                {
                    // If the container has been generated, its size is already available.
                    fe.InvalidateMeasure();
                    return fe.DesiredSize;
                }
            }

            Size itemSize;
            // Otherwise a cached size is used, then a ViewMeasurer result that gets cached, then
            // the uncached default.
            if (!_sizesCache.TryGetValue(item, out itemSize))
            {
                itemSize = _defaultItemSize;
                if (ViewMeasurer != null)
                {
                    itemSize = ViewMeasurer.MeasureItemSize(item);
                    _sizesCache[item] = itemSize;
                }
            }

            return itemSize;
        }

        private void GenerateChildren(int firstIndex, int lastIndex)
        {
            // An empty range of -1 becomes 0 here, and the loop then runs no times because
            // lastIndex is still -1.
            firstIndex = Math.Max(firstIndex, 0);

            // Passing true lets the generator hand back containers that are already realized,
            // reported with isNewlyRealized false.
            using (Generator.StartAt(Generator.GeneratorPositionFromIndex(firstIndex), GeneratorDirection.Forward, true))
            {
                for (var index = firstIndex; index <= lastIndex; index++)
                {
                    bool isNewlyRealized;
                    ContentPresenter child;

                    lock (_cleanupSync)
                    {
                        child = Generator.GenerateNext(out isNewlyRealized) as ContentPresenter;

                        // A reused container that was queued for cleanup is flagged Skip under the
                        // lock so the background cleaner leaves it in place.
                        if (!isNewlyRealized && _cleanupQueue.ContainsKey(child))
                        {
                            _cleanupQueue[child] = CleanupState.Skip;
                        }
                    }

                    if (isNewlyRealized)
                    {
                        // The item found in DataContext becomes the Content, and the owner's
                        // ItemTemplateSelector is applied to pick its template.
                        var bindingObject = child.DataContext;
                        //Copy ItemTemplateSelector
                        child.ContentTemplateSelector = ItemsControl.GetItemsOwner(this).ItemTemplateSelector;
                        child.Content = bindingObject;

                        // A zero offset means pos.Index is the container's slot among realized
                        // children, which is also its index in InternalChildren; at or past the
                        // end the container is appended.
                        var pos = Generator.GeneratorPositionFromIndex(index);
                        var newIndex = pos.Offset == 0 ? pos.Index : pos.Index + 1;

                        if (newIndex >= InternalChildren.Count)
                            AddInternalChild(child);
                        else
                            InsertInternalChild(newIndex, child);
                    }

                    var canHorizontallyScroll = ((IScrollInfo)this).CanHorizontallyScroll;
                    // Reused containers are remeasured only when horizontal scrolling is off and
                    // their width differs from the viewport width, for example after a resize.
                    if (!isNewlyRealized && (canHorizontallyScroll || child.DesiredSize.Width == _viewportWidth))
                        continue;

                    // An infinite width under horizontal scrolling lets children report their
                    // natural width, which feeds the extent width.
                    var width = canHorizontallyScroll ? Double.PositiveInfinity : _viewportWidth;

                    child.Measure(new Size(width, Double.PositiveInfinity));
                }
            }
        }

        private void CleanUpChildren(int firstIndex, int lastIndex)
        {
            lock (_cleanupSync)
            {
                // Walks children from the end and maps each child position to an item index; each
                // out-of-range child is queued once and keeps any state it already has.
                for (var i = InternalChildren.Count - 1; i >= 0; i--)
                {
                    var childGeneratorPos = new GeneratorPosition(i, 0);
                    var itemIndex = Generator.IndexFromGeneratorPosition(childGeneratorPos);
                    if (itemIndex < firstIndex || itemIndex > lastIndex)
                    {
                        var child = InternalChildren[i] as FrameworkElement;
                        if (!_cleanupQueue.ContainsKey(child))
                        {
                            _cleanupQueue.Add(child, CleanupState.ReadyToCleanup);
                        }
                    }
                }
            }

            // A task starts on every measure; Cleaning returns at once if another loop is already
            // running.
            Task.Factory.StartNew(Cleaning);
        }

        private void Cleaning()
        {
            // Only the task that switches _isCleaning from 0 to 1 drains the queue.
            if (Interlocked.CompareExchange(ref _isCleaning, 1, 0) != 0)
            {
                return;
            }

            var item = GetNextItemToRemove();
            while (item != null)
            {
                // Removal runs on the UI thread at Background priority; the container's desired
                // size is cached first so later estimates use its real height.
                InvokeInUIContext(new Action<FrameworkElement>(itemToRemove =>
                {
                    _sizesCache[itemToRemove.DataContext] = itemToRemove.DesiredSize;

                    lock (_cleanupSync)
                    {
                        // Checked again under the lock because a measure may have reused the
                        // container after it was taken from the queue.
                        if (_cleanupQueue[itemToRemove] != CleanupState.Skip)
                        {
                            var index = InternalChildren.IndexOf(itemToRemove);

                            Generator.Remove(new GeneratorPosition(index, 0), 1);
                            RemoveInternalChildRange(index, 1);
                        }
                    }
                }), DispatcherPriority.Background, item);

                // Invoke is synchronous, so the entry is dropped only after the UI step has run;
                // Skip entries are dropped without the child being removed.
                MarkItemAsRemove(item);
                item = GetNextItemToRemove();
            }

            Interlocked.Exchange(ref _isCleaning, 0);
        }

        /// <summary>
        /// Takes whichever entry enumeration yields first, or a null key when the queue is empty,
        /// which ends the Cleaning loop; Skip entries keep their state so the UI step leaves them
        /// alone.
        /// </summary>
        private FrameworkElement GetNextItemToRemove()
        {
            KeyValuePair<FrameworkElement, CleanupState> item;
            lock (_cleanupSync)
            {
                item = _cleanupQueue.FirstOrDefault();
                if (item.Key != null && _cleanupQueue[item.Key] != CleanupState.Skip)
                {
                    _cleanupQueue[item.Key] = CleanupState.ProcessingCleanup;
                }
            }

            return item.Key;
        }

        private void MarkItemAsRemove(FrameworkElement item)
        {
            lock (_cleanupSync)
            {
                _cleanupQueue.Remove(item);
            }
        }

        /// <summary>
        /// On the UI dispatcher's own thread the delegate runs inline and the priority is ignored;
        /// from any other thread it blocks on a dispatcher Invoke until the delegate finishes.
        /// </summary>
        private void InvokeInUIContext(Delegate action, DispatcherPriority priority, params object[] args)
        {
            if (Dispatcher.CurrentDispatcher == _uiDispatcher)
            {
                action.DynamicInvoke(args);
            }
            else
            {
                _uiDispatcher.Invoke(action, priority, args);
            }
        }
    }
}
