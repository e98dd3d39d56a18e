/*
 * Placeholder control for a FlexibleGrid cell that plays shift storyboards on the item containers
 * next to it when ShiftSurroundingItems changes. Only placeholders flagged as an intermediate
 * column or row act on this. Such a placeholder reads its own Grid.Row and Grid.Column, asks the
 * owning grid for the containers at the neighboring virtual indexes, and looks up a storyboard on
 * each container by resource key. Turning the flag on plays a start storyboard specific to each
 * direction; turning it off plays one shared stop storyboard.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl
{
    /// <summary>
    /// An invisible item placeholder. The placeholder size defines the grid cell size in flexible mode,
    /// the content might be used for inserting empty cells. It is the parent element for the placeholder
    /// ghost during drag and drop operations. For internal use only.
    /// </summary>
    public class FlexibleGridItemPlaceholder : Control
    {
        /// <summary>
        /// Defaults to 50 device-independent units; ItemWidth has the same default.
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(FlexibleGridItemPlaceholder), new PropertyMetadata(50.0));

        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register("ItemWidth", typeof(double), typeof(FlexibleGridItemPlaceholder), new PropertyMetadata(50.0));

        /// <summary>
        /// Marks a placeholder lying between two item columns; such a placeholder shifts its left
        /// and right neighbors.
        /// </summary>
        public static readonly DependencyProperty IsIntermediateColumnProperty =
            DependencyProperty.Register("IsIntermediateColumn", typeof(bool), typeof(FlexibleGridItemPlaceholder));

        /// <summary>
        /// Marks a placeholder lying between two item rows; such a placeholder shifts its top and
        /// bottom neighbors.
        /// </summary>
        public static readonly DependencyProperty IsIntermediateRowProperty =
            DependencyProperty.Register("IsIntermediateRow", typeof(bool), typeof(FlexibleGridItemPlaceholder));

        public static readonly DependencyProperty ShiftSurroundingItemsProperty =
            DependencyProperty.Register(
                "ShiftSurroundingItems",
                typeof(bool),
                typeof(FlexibleGridItemPlaceholder),
                new PropertyMetadata(false, OnShiftSurroundingItemsChanged));

        /// <summary>
        /// Filled with a direction key; for example, "Left" gives "StartLeftShiftAnimation".
        /// </summary>
        private const string StartShiftAnimationFormat = "Start{0}ShiftAnimation";
        /// <summary>
        /// Has no format slot, so string.Format returns it unchanged and every neighbor looks up
        /// the same stop resource.
        /// </summary>
        private const string StopShiftAnimationFormat = "StopShiftAnimation";

        /// <summary>
        /// Owning grid, used to resolve neighbor containers; it must be non-null once an
        /// intermediate placeholder toggles ShiftSurroundingItems.
        /// </summary>
        private readonly FlexibleGrid flexibleGrid;

        static FlexibleGridItemPlaceholder()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlexibleGridItemPlaceholder), new FrameworkPropertyMetadata(typeof(FlexibleGridItemPlaceholder)));
        }

        public FlexibleGridItemPlaceholder(FlexibleGrid grid)
        {
            this.flexibleGrid = grid;
        }

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public bool IsIntermediateColumn
        {
            get { return (bool)GetValue(IsIntermediateColumnProperty); }
            set { SetValue(IsIntermediateColumnProperty, value); }
        }

        public bool IsIntermediateRow
        {
            get { return (bool)GetValue(IsIntermediateRowProperty); }
            set { SetValue(IsIntermediateRowProperty, value); }
        }

        public bool ShiftSurroundingItems
        {
            get { return (bool)GetValue(ShiftSurroundingItemsProperty); }
            set { SetValue(ShiftSurroundingItemsProperty, value); }
        }

        private static void OnShiftSurroundingItemsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var placeholder = sender as FlexibleGridItemPlaceholder;
            // A new value of true starts the shift, and false stops it.
            StartStopSurroundingShiftAnimations(placeholder, (args.NewValue as bool?) == true);
        }

        private static void StartStopSurroundingShiftAnimations(FlexibleGridItemPlaceholder placeholder, bool start)
        {
            // A callback on any other type yields null here, and nothing happens.
            if (placeholder != null)
            {
                if (placeholder.IsIntermediateColumn || placeholder.IsIntermediateRow)
                {
                    // Grid indexes default to 0 when unset. Example: an intermediate column at row
                    // 2, column 3 queries (2, 2) as Left and (2, 4) as Right.
                    var row = Grid.GetRow(placeholder);
                    var column = Grid.GetColumn(placeholder);
                    // Keys double as the direction part of the start resource key; each key is
                    // added at most once per call, so Add cannot collide.
                    var neighbors = new Dictionary<string, FlexibleGridItem>();
                    if (placeholder.IsIntermediateColumn)
                    {
                        neighbors.Add("Left", placeholder.flexibleGrid.GetItemContainerByVirtualIndexes(row, column - 1));
                        neighbors.Add("Right", placeholder.flexibleGrid.GetItemContainerByVirtualIndexes(row, column + 1));
                    }

                    if (placeholder.IsIntermediateRow)
                    {
                        neighbors.Add("Top", placeholder.flexibleGrid.GetItemContainerByVirtualIndexes(row - 1, column));
                        neighbors.Add("Bottom", placeholder.flexibleGrid.GetItemContainerByVirtualIndexes(row + 1, column));
                    }

                    // Positions with no container, such as past a grid edge, come back null and
                    // are skipped.
                    foreach (var neighbor in neighbors.Where(p => p.Value != null))
                    {
                        var storyboardKeyName = string.Format(
                            start ? StartShiftAnimationFormat : StopShiftAnimationFormat, neighbor.Key);
                        // TryFindResource returns null when the key is missing along the
                        // container's resource lookup path, so a missing or empty storyboard is
                        // skipped.
                        var storyboard = neighbor.Value.TryFindResource(storyboardKeyName) as Storyboard;
                        if (storyboard != null && storyboard.Children.Count > 0)
                        {
                            // Runs the storyboard with the container as its containing object, so
                            // its target names are resolved there.
                            storyboard.Begin(neighbor.Value);
                        }
                    }
                }
            }
        }
    }
}
