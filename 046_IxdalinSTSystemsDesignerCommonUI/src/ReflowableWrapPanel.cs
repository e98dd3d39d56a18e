/*
 * Vertical WrapPanel that arranges its children into ColumnsCount equal-width columns. It sets
 * MaxHeight to the smallest height at which the children, kept in order, fit into that many
 * columns, so the vertical wrapping breaks them into balanced columns. A change to the children,
 * to a child's desired size or to ColumnsCount hands the children to a new
 * ChildrenLoadingWaitingHelper, and its Loaded event triggers the recalculation. The recalculation
 * gives each child the column width, collects the children's desired heights and passes them to
 * ReflowableHelper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class ReflowableWrapPanel : WrapPanel
    {
        public static readonly DependencyProperty ColumnsCountProperty =
            DependencyProperty.Register("ColumnsCount", typeof(int), typeof(ReflowableWrapPanel),
                new PropertyMetadata(1, OnColumnsCountPropertyChanged));

        private ChildrenLoadingWaitingHelper _waitingHelper;
        private readonly ReflowableHelper _reflowableHelper = new ReflowableHelper();

        public ReflowableWrapPanel()
        {
            // Vertical orientation fills a column from top to bottom before wrapping, which is
            // what lets MaxHeight act as the column break.
            Orientation = Orientation.Vertical;
        }

        public int ColumnsCount
        {
            get { return (int)GetValue(ColumnsCountProperty); }
            set { SetValue(ColumnsCountProperty, value); }
        }

        protected override void OnChildDesiredSizeChanged(UIElement child)
        {
            base.OnChildDesiredSizeChanged(child);

            RecalculateAfterChildrenLoading();
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            RecalculateAfterChildrenLoading();
        }

        private static void OnColumnsCountPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as ReflowableWrapPanel).RecalculateAfterChildrenLoading();
        }

        /// <summary>
        /// Unsubscribing from the previous helper means only the most recent wait can trigger a
        /// recalculation.
        /// </summary>
        private void RecalculateAfterChildrenLoading()
        {
            if (_waitingHelper != null)
            {
                _waitingHelper.Loaded -= OnChildrenLoaded;
            }

            _waitingHelper = new ChildrenLoadingWaitingHelper();
            _waitingHelper.Loaded += OnChildrenLoaded;
            _waitingHelper.WaitForItemsLoading(VisualChildrenCount, index =>
                this.GetVisualChild(index) as FrameworkElement);
        }

        /// <summary>
        /// The handler detaches itself, so each helper causes at most one recalculation.
        /// </summary>
        private void OnChildrenLoaded(object sender, System.EventArgs e)
        {
            (sender as ChildrenLoadingWaitingHelper).Loaded -= OnChildrenLoaded;

            RecalculateMaxHeight();
        }

        private void RecalculateMaxHeight()
        {
            int childrenCount = this.VisualChildrenCount;
            List<double> heights = new List<double>();
            // For example, an ActualWidth of 600 with 3 columns gives every child a width of 200.
            var columnWidth = ActualWidth / ColumnsCount;
            for (int i = 0; i < childrenCount; i++)
            {
                var child = this.GetVisualChild(i) as FrameworkElement;
                if (child != null)
                {
                    child.Width = columnWidth;
                    heights.Add(child.DesiredSize.Height);
                }
            }

            MaxHeight = _reflowableHelper.GetMaxHeight(heights, ColumnsCount);
        }

        /// <summary>
        /// Searches every split of the ordered height list into consecutive column groups and keeps
        /// the smallest height of the tallest column. The fields hold the current partial split and
        /// are shared across the recursive FillColumns calls.
        /// </summary>
        private class ReflowableHelper
        {
            private int _columnsCount;
            private double _minMaxHeight;
            private List<double> _heights;

            private int[] _countByColumn;
            private double[] _heightByColumn;

            /// <summary>
            /// The search starts from the total height, which is everything in one column. For
            /// heights [100, 50, 50, 100] and 2 columns, the splits give 300, 200, 150 and 200, so
            /// the result is 150; an empty list gives 0.
            /// </summary>
            public double GetMaxHeight(List<double> heights, int columnsCount)
            {
                _columnsCount = columnsCount;
                _minMaxHeight = heights.Sum();
                _heights = heights;
                _countByColumn = new int[_columnsCount];
                _heightByColumn = new double[_columnsCount];

                FillColumns(0);

                return _minMaxHeight;
            }

            private void FillColumns(int columnNumber)
            {
                // Items already placed in earlier columns are counted, because each column takes
                // the next items in order.
                int prevHeightCount = 0;
                for (int i = 0; i < columnNumber; i++)
                {
                    prevHeightCount += _countByColumn[i];
                }

                int remainCount = _heights.Count - prevHeightCount;

                // The last column takes all remaining items, which completes one candidate split.
                if (columnNumber == _columnsCount - 1)
                {
                    SetColumnsCount(columnNumber, remainCount);
                    UpdateMinMaxHeight();
                    return;
                }

                // Once any column is taller than the best result so far, no deeper split of this
                // branch can do better.
                if (!IsSolutionInsideLimit())
                {
                    return;
                }

                int remainColumnCount = _columnsCount - columnNumber - 1;
                // The upper bound leaves at least as many items as there are later columns; this
                // column may itself take none.
                for (int count = 0; count <= remainCount - remainColumnCount; count++)
                {
                    SetColumnsCount(columnNumber, count);
                    FillColumns(columnNumber + 1);

                    // The next column is reset so its height from the previous branch does not
                    // distort pruning or the maximum taken for later candidates.
                    _heightByColumn[columnNumber + 1] = 0;
                    _countByColumn[columnNumber + 1] = 0;
                }
            }

            private void SetColumnsCount(int columnNumber, int count)
            {
                _countByColumn[columnNumber] = count;

                int prevCount = 0;
                for (int i = 0; i < columnNumber; i++)
                {
                    prevCount += _countByColumn[i];
                }

                double currentCountHeight = 0;
                for (int i = 0; i < count; i++)
                {
                    currentCountHeight += _heights[prevCount + i];
                }

                _heightByColumn[columnNumber] = currentCountHeight;
            }

            private bool IsSolutionInsideLimit()
            {
                return _heightByColumn.All(h => h <= _minMaxHeight);
            }

            private void UpdateMinMaxHeight()
            {
                var maxHeight = _heightByColumn.Max();
                if (maxHeight <= _minMaxHeight)
                {
                    _minMaxHeight = maxHeight;
                }
            }
        }
    }
}
