/*
 * Splits a list of model items into page-sized WPF visuals, one page per NextPage call. The
 * constructor measures the items to estimate the content width and from it the number of pages
 * needed side by side. At horizontal index 0 a new StackPanel is filled with item controls until
 * the next one no longer fits vertically. The following calls show the same panel shifted left by
 * one page width each time. An item that does not fit is kept pending and starts the next vertical
 * page. All element work runs through the dispatcher wrapper. A single Canvas and Border are
 * reused and returned on every call, so each page must be consumed before NextPage is called
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using static Ixdalin.ST.SystemsDesigner.Common.UI.Utilities.VisualTreeUtilities;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI.DrawingExport;

public partial class DrawingPaginator
{
    /// <summary>
    /// True only when the requested page size exactly equals the A3 constants; only then is the
    /// estimated width capped in Estimate.
    /// </summary>
    private readonly bool _hasA3Size;
    private readonly bool _isMaxPageSizeLimit;
    private readonly IDispatcherWrapper _dispatcherWrapper;
    private readonly List<object> _items;
    /// <summary>
    /// Count of pages needed side by side for the widest content: ceil(estimated width / usable
    /// page width). For example, 2000 / 1548 gives 2.
    /// </summary>
    private readonly int _estimatedHorizontalPages;
    /// <summary>
    /// Measured width of each item, used as that item's layout width instead of the global
    /// estimate.
    /// </summary>
    private readonly Dictionary<object, double> _estimatedWidthPerItem = new();
    private readonly Size _pageOffset;
    private readonly DataTemplateSelector _itemTemplateSelector;
    private readonly IModelTreeViewMeasurer _measurer;
    private readonly IProgressReporter _progressReporter;
    private readonly Size _pageSize;

    private Size _pageWithOffsetSize;
    private bool _estimated;
    private double _estimatedWidth;
    private int _nextItemIndex;
    private int _nextHorizontalPageIndex;
    /// <summary>
    /// Item control that has been created and measured but not yet placed. It carries over to the
    /// next vertical page when it overflows the current one.
    /// </summary>
    private ContentControl _lastNotAddedItemControl;
    private ContentControl _lastNotAddedSummaryControl;
    /// <summary>
    /// Content panel of the current vertical page, reused for every horizontal slice of that page.
    /// </summary>
    private FrameworkElement _lastContentControl;
    private Canvas _container;
    private Border _outerBorder;

    private const double A3Width = 1588;
    private const double A3Height = 1122;

    public DrawingPaginator(IEnumerable<object> items, Size offset, //NOSONAR
        DataTemplateSelector itemTemplateSelector, IModelTreeViewMeasurer measurer,
        IProgressReporter progressReporter, IDispatcherWrapper dispatcherWrapper) //NOSONAR
        : this(items, new Size(A3Width, A3Height), offset, itemTemplateSelector, measurer, progressReporter, dispatcherWrapper, false)
    {
    }

    public DrawingPaginator(IEnumerable<object> items, Size pageSize, Size offset, //NOSONAR
        DataTemplateSelector itemTemplateSelector, IModelTreeViewMeasurer measurer,
        IProgressReporter progressReporter, IDispatcherWrapper dispatcherWrapper, bool isMaxPageLimit) //NOSONAR
    {
        // Exact floating-point comparison, so a size that differs only slightly from A3 is not
        // treated as A3.
        _hasA3Size = pageSize.Width == A3Width && pageSize.Height == A3Height;
        _dispatcherWrapper = dispatcherWrapper;
        _items = items.ToList();
        _isMaxPageSizeLimit = isMaxPageLimit;
        _pageOffset = offset;
        // The offset is removed on both sides and clamped at zero. For example, 1588 wide with a
        // 20 offset gives 1548 usable.
        _pageSize = GetSizeWithoutOffset(pageSize);
        _itemTemplateSelector = itemTemplateSelector;
        _measurer = measurer;
        _progressReporter = progressReporter;
        _progressReporter?.Start(_items.Count);

        // Without a measurer, _estimated stays false: content is assumed to be one page wide, and
        // panels get a MaxWidth rather than a fixed Width.
        if (_measurer is not null)
        {
            Estimate();
            _estimatedHorizontalPages = (int) Math.Ceiling(_estimatedWidth / _pageSize.Width);
        }
        else
        {
            _estimatedWidth = _pageSize.Width;
            _estimatedHorizontalPages = 1;
        }

        // Adds the offsets back on both sides, so 1548x1102 with a 20x10 offset gives 1588x1122
        // again.
        _pageWithOffsetSize = new Size(_pageSize.Width + 2 * _pageOffset.Width, _pageSize.Height + 2 * _pageOffset.Height);

        _dispatcherWrapper.InvokeInUIContext(() =>
        {
            _outerBorder = new Border(); //NOSONAR
            // ClipToBounds makes the shifted content show only the part that falls inside the
            // current page.
            _container = new Canvas
            {
                MaxWidth = _pageSize.Width,
                MaxHeight = _pageSize.Height,
                ClipToBounds = true,
                Margin = new Thickness(_pageOffset.Width, _pageOffset.Height, _pageOffset.Width, _pageOffset.Height),
            };
            // In max-limit mode only the limits are set here; NextPage gives the canvas an
            // explicit size for each page. Otherwise the canvas is fixed to the full page size.
            if (_isMaxPageSizeLimit)
            {
                _container.MaxWidth = _pageSize.Width;
                _container.MaxHeight = _pageSize.Height;
            }
            else
            {
                _container.Width = _pageSize.Width;
                _container.Height = _pageSize.Height;
            }
        });
    }

    public string Title { get; set; }
    public string FixLegendItem1 { get; set; }
    public string FixLegendItem2 { get; set; }
    public string FixLegendItem3 { get; set; }

    public Size PageWithOffsetSize
    {
        get { return _pageWithOffsetSize; }
    }

    /// <summary>
    /// When nothing is left, page is null and the result is true unless cancellation was requested.
    /// Callers therefore detect the end by the null page and cancellation by a false result.
    /// </summary>
    public bool NextPage(out FrameworkElement page)
    {
        double titleHeight = 0;
        int heightFixLegend = 100;
        int posDynamicLegend = 100;
        int convertWidthToPixelsFixLegend = 8;
        // The container is shared across pages, so the previous page's elements must be removed
        // first.
        _dispatcherWrapper.InvokeInUIContext(() => { _container.Children.Clear(); });
        // The title appears only once; its measured height is passed on as the top offset so the
        // first panel starts below it.
        if (_isFirstPage)
        {
            _isFirstPage = false;
            if (!string.IsNullOrEmpty(Title))
            {
                _dispatcherWrapper.InvokeInUIContext(() =>
                {
                    var titleBlock = new TextBlock
                    {
                        Text = Title,
                        FontSize = 18,
                        FontWeight = FontWeights.Bold,
                        Margin = new Thickness(5, 0, 0, 20),
                    };
                    titleBlock.Measure(_pageSize);
                    titleHeight = titleBlock.DesiredSize.Height;
                    _container.Children.Add(titleBlock);
                });
            }
        }

        // New vertical content is generated only at horizontal index 0; the other horizontal
        // slices reuse _lastContentControl.
        if (_nextHorizontalPageIndex == 0)
        {
            _lastContentControl = GenerateNextControl(titleHeight);
        }

        if (_lastContentControl is null)
        {
            page = null;
            return !_progressReporter.IsCancellationRequested;
        }

        // Shifts the panel left by whole page widths. With a page width of 1548, index 1 gives
        // left -1548, exposing the second slice through the clipping canvas.
        var left = -_nextHorizontalPageIndex * _pageSize.Width;
        _dispatcherWrapper.InvokeInUIContext(() =>
        {
            Canvas.SetLeft(_lastContentControl, left);
            Canvas.SetTop(_lastContentControl, string.IsNullOrWhiteSpace(FixLegendItem1) ? 0 : posDynamicLegend);

            Size tempSize = _pageWithOffsetSize;
            if (_isMaxPageSizeLimit)
            {
                _lastContentControl.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                int legend2Length = FixLegendItem2?.Length * convertWidthToPixelsFixLegend ?? 0;
                double resultWidth = _lastContentControl.DesiredSize.Width > legend2Length
                    ? _lastContentControl.DesiredSize.Width
                    : legend2Length;
                // Since left is zero or negative, only the remaining part is kept. For example,
                // content 2000 wide at left -1548 gives a canvas 452 wide.
                _container.Width = left + resultWidth;
                _container.Height = _lastContentControl.DesiredSize.Height +
                                    (string.IsNullOrWhiteSpace(FixLegendItem1) ? 0 : heightFixLegend);
            }

            _container.Children.Add(_lastContentControl);
            _outerBorder.Child = _container;

            if (_isMaxPageSizeLimit)
            {
                // In max-limit mode the border is arranged at its measured size; otherwise it is
                // arranged at the full page size with offsets.
                _outerBorder.Measure(_pageWithOffsetSize);
                tempSize = _outerBorder.DesiredSize;
            }

            _outerBorder.Arrange(new Rect(tempSize));
            _outerBorder.UpdateLayout();
        });

        // Wraps back to zero after the last slice. With 2 horizontal pages the index goes 0, 1, 0,
        // and the next call builds a new vertical page.
        if (++_nextHorizontalPageIndex >= _estimatedHorizontalPages)
        {
            _nextHorizontalPageIndex = 0;
        }

        DrawFixLegend();

        page = _outerBorder;
        return true;
    }

    private void DrawFixLegend()
    {
        int posFixLegendItem1 = 40, posFixLegendItem2 = 70, posFixLegendItem3 = 100;
        if (!string.IsNullOrEmpty(FixLegendItem1))
        {
            _dispatcherWrapper.InvokeInUIContext(() =>
            {
                AddLineToFixLegend(FixLegendItem1, "#005691", posFixLegendItem1);
                AddLineToFixLegend(FixLegendItem2, "#B90276", posFixLegendItem2);
                AddLineToFixLegend(FixLegendItem3, "#78BE20", posFixLegendItem3);
            });
        }
    }

    /// <summary>
    /// A Border with only an 8-unit top edge and a width of 30 forms the coloured bar. The text
    /// starts at x 50, to the right of the bar. The colour string is parsed by BrushConverter.
    /// </summary>
    private void AddLineToFixLegend(string description, string color, int pos)
    {
        Border legendVector;
        legendVector = new() //NOSONAR
        {
            BorderThickness = new Thickness(0, 8, 0, 0),
            BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(color),
            Margin = new Thickness(5, pos + 5, 0, 0),
            Width = 30
        };
        legendVector.Measure(_pageSize);
        _container.Children.Add(legendVector); //NOSONAR

        TextBlock legendText;
        legendText = new() //NOSONAR
        {
            Text = description,
            FontSize = 12,
            Margin = new Thickness(50, pos, 0, 20),
        };
        legendText.Measure(_pageSize);
        _container.Children.Add(legendText);
    }

    private Size GetSizeWithoutOffset(Size size)
    {
        return new Size(Math.Max(size.Width - 2 * _pageOffset.Width, 0), Math.Max(size.Height - 2 * _pageOffset.Height, 0));
    }

    /// <summary>
    /// Returns null when no item is left, because the panel is created only once an item exists.
    /// Height starts at the title offset and grows with each placed item. The loop stops when an
    /// item is removed for overflowing, so that item stays pending for the next page.
    /// </summary>
    private FrameworkElement GenerateNextControl(double topOffset = 0)
    {
        StackPanel control = null;
        double height = topOffset;

        if (_lastNotAddedItemControl is null)
        {
            CreateNextItem();
        }

        bool goToNextPage = false;
        while (_lastNotAddedItemControl is not null && !goToNextPage)
        {
            if (control is null)
            {
                _dispatcherWrapper.InvokeInUIContext(() => { control = CreateStackPanel(topOffset); });
            }

            _dispatcherWrapper.InvokeInUIContext(() =>
            {
                Viewbox containerBorder = DrawItemControl(control, height);

                // A null Child marks an item that DrawItemControl removed. An item that overflows
                // as the first on its page is kept instead, and its height is still added.
                if (height + containerBorder.DesiredSize.Height >= _pageSize.Height && containerBorder.Child is null)
                {
                    goToNextPage = true;
                    return;
                }

                height += containerBorder.DesiredSize.Height;
            });

            // A fresh item is created only after the current one was placed; otherwise the pending
            // one would be lost.
            if (!goToNextPage)
            {
                CreateNextItem();
            }
        }

        return control;
    }

    /// <summary>
    /// IsSharedSizeScope lets Grid columns with matching SharedSizeGroup names line up across all
    /// items on the page. Width is fixed to the estimate when one exists, otherwise limited to the
    /// page width.
    /// </summary>
    private StackPanel CreateStackPanel(double topOffset)
    {
        var control = new StackPanel { Margin = new Thickness(15, topOffset, 0, 0) };
        control.SetValue(Grid.IsSharedSizeScopeProperty, true);
        if (_estimated)
        {
            control.Width = _estimatedWidth;
        }
        else
        {
            control.MaxWidth = _pageSize.Width;
        }

        return control;
    }

    /// <summary>
    /// Puts the item, with its summary beside it if it has one, into the panel. If the result
    /// overflows the page and the page already holds other items, it is removed again and the item
    /// is detached so it can be reparented later.
    /// </summary>
    private Viewbox DrawItemControl(StackPanel control, double height)
    {
        double sumControlWidth = _lastNotAddedSummaryControl?.DesiredSize.Width ?? 0;

        var containerBorder = new Viewbox
        {
            Child = _lastNotAddedItemControl, HorizontalAlignment = HorizontalAlignment.Left,
            Stretch = _lastNotAddedItemControl.DesiredSize.Width > _estimatedWidth - sumControlWidth
                ? Stretch.Uniform
                : Stretch.None
        };

        var summaryInNewRowPanel = new WrapPanel() {VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Stretch};
        if (_lastNotAddedSummaryControl is not null)
        {
            containerBorder.Width = control.Width - _lastNotAddedSummaryControl.DesiredSize.Width;
            summaryInNewRowPanel.Children.Add(containerBorder);
            summaryInNewRowPanel.Children.Add(_lastNotAddedSummaryControl);
            control.Children.Add(summaryInNewRowPanel);
        }
        else
        {
            control.Children.Add(containerBorder);
        }

        containerBorder.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

        // Count > 1 means other items are already on the page. A first item is kept even when it
        // is too tall, so every page makes progress.
        if (height + containerBorder.DesiredSize.Height >= _pageSize.Height && control.Children.Count > 1)
        {
            // Remove elements which do not fit on the page
            containerBorder.Child = null;
            summaryInNewRowPanel.Children.Remove(_lastNotAddedSummaryControl);
            // Removes the just-added wrap panel or Viewbox. Clearing Child and removing the
            // summary detach both controls, because a WPF element can have only one parent and
            // they are re-added on the next page.
            control.Children.RemoveAt(control.Children.Count - 1);
        }
        return containerBorder;
    }

    /// <summary>
    /// At the end of the list or on cancellation, both pending controls are cleared, and the
    /// reporter is completed only when not cancelled. Otherwise one item is built, measured at its
    /// own estimated width if known, and reported as processed.
    /// </summary>
    private void CreateNextItem()
    {
        if (!_progressReporter.IsCancellationRequested && _nextItemIndex < _items.Count)
        {
            _dispatcherWrapper.InvokeInUIContext(() =>
            {
                _lastNotAddedItemControl = new ContentControl
                {
                    Content = _items[_nextItemIndex], ContentTemplateSelector = _itemTemplateSelector,
                    VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Stretch
                };
                double width;
                bool exists = _estimatedWidthPerItem.TryGetValue(_items[_nextItemIndex], out width);
                _lastNotAddedItemControl.Measure(new Size(exists ? width : _estimatedWidth,
                    Double.PositiveInfinity));

                // Must run before _nextItemIndex is incremented, since the summary reads the same
                // item by that index.
                CreateNextSummary();
            });
            _nextItemIndex++;
            _progressReporter.ItemsProcessed(1);
        }
        else
        {
            _lastNotAddedItemControl = null;
            _lastNotAddedSummaryControl = null;
            if (!_progressReporter.IsCancellationRequested)
            {
                _progressReporter.Complete(true);
            }
        }
    }

    /// <summary>
    /// Finds the element named "summary" inside the item and collapses it there. It then creates a
    /// separate control for the same item with that element's template selector, to be placed
    /// beside the item. The separate control is measured without limits so that its width can be
    /// reserved in DrawItemControl.
    /// </summary>
    private void CreateNextSummary()
    {
        var selector = FindElementByName<ContentControl>(_lastNotAddedItemControl, "summary");
        if (selector is not null && selector.Visibility != Visibility.Collapsed)
        {
            selector.Visibility = Visibility.Collapsed;
            _lastNotAddedSummaryControl = new ContentControl
            {
                Content = _items[_nextItemIndex],
                ContentTemplateSelector = selector.ContentTemplateSelector,
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Margin = new Thickness(0, 23, 0, 0)
            };
            _lastNotAddedSummaryControl.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
        }
        else
        {
            _lastNotAddedSummaryControl = null;
        }
    }

    /// <summary>
    /// On A3 the width starts at A3Width - 55 = 1533 and is capped there. Otherwise it is the
    /// widest item. For example, A3 with items 1200 and 1800 wide gives 1533; non-A3 gives 1800.
    /// </summary>
    private void Estimate()
    {
        int a3WidthMargin = 55;
        if (_items.Any())
        {
            if (_hasA3Size)
            {
                _estimatedWidth = A3Width - a3WidthMargin;
            }

            foreach (object item in _items)
            {
                Size size = _measurer.MeasureItemSize(item);
                // Custom condiditon of the last columns in networking view
                if (_itemTemplateSelector is ModelTemplateSelector templateSelectorWithName &&
                    templateSelectorWithName.TemplateAttributeName == "NetworkingViewTemplate")
                {
                    // This width, including the extra 200, is also what is stored per item below.
                    size.Width += 200;
                }

                ThrowIfTooBig(item, size);
                _estimatedWidthPerItem[item] = size.Width;
                _estimatedWidth = Math.Max(_estimatedWidth, size.Width);

                if (_hasA3Size && _estimatedWidth > A3Width - a3WidthMargin)
                {
                    _estimatedWidth = A3Width - a3WidthMargin;
                }
            }
        }

        _estimated = true;
    }

    /// <summary>
    /// Only the height is checked, since extra width is handled by horizontal pages and Viewbox
    /// scaling.
    /// </summary>
    private void ThrowIfTooBig(object item, Size itemSize)
    {
        if (itemSize.Height > _pageSize.Height)
        {
            throw new PaginatorItemTooBigException(item, _pageSize);
        }
    }

    /// <summary>
    /// Makes the title appear on the first page only.
    /// </summary>
    private bool _isFirstPage = true;
}
