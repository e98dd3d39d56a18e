using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    ///     Provides a dependency property which makes the last column occupy all remaining
    ///     space.
    /// </summary>
    /// <remarks>
    ///     When this behavior is enabled on a list view, it will stretch the last column over 
    ///     all remaining space. However, since this is an attached property it can be enabled
    ///     and disabled at run-time.
    /// </remarks>
    public class ListViewLastColumnFillBehavior : DependencyObject
    {
        /// <summary>
        ///     Whether the last column is to be automatically filled with remaining space.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
                    DependencyProperty.RegisterAttached("Enabled",
                                                        typeof(bool),
                                                        typeof(ListViewLastColumnFillBehavior),
                                                        new PropertyMetadata(OnEnabledChanged));

        /// <summary>
        ///     Instance of the attached behavior.
        /// </summary>
        public static readonly DependencyProperty BehaviorInstanceProperty =
                    DependencyProperty.RegisterAttached("BehaviorInstance",
                                                        typeof(ListViewLastColumnFillBehavior),
                                                        typeof(ListViewLastColumnFillBehavior));

        private readonly ListView target;

        private GridViewHeaderRowPresenter rowPresenter;
        private ScrollViewer scrollViewer;

        /// <summary>
        ///     Gets the value indicating whether the <see cref="ListViewLastColumnFillBehavior"/> is enabled.
        /// </summary>
        /// <param name="obj">
        ///     Object to which the property is attached to.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     Thrown if <paramref name="obj"/> is <c>null</c> or empty.
        /// </exception>
        public static bool GetEnabled(ListView obj)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            return (bool)obj.GetValue(EnabledProperty);
        }

        /// <summary>
        ///     Sets the value indicating whether the <see cref="ListViewLastColumnFillBehavior"/> is enabled.
        /// </summary>
        /// <param name="obj">
        ///     Object to which the property is attached to.
        /// </param>
        /// <param name="value">
        ///     Value to be set.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     Thrown if <paramref name="obj"/> is <c>null</c> or empty.
        /// </exception>
        public static void SetEnabled(ListView obj, bool value)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            obj.SetValue(EnabledProperty, value);
        }

        /// <summary>
        ///     Updates the <see cref="Enabled"/> property and creates
        ///     a new instance of <see cref="BehaviorInstanceProperty"/> if it doesn't exists.
        /// </summary>
        /// <param name="d">
        ///     Instance of the (target) list view.
        /// </param>
        /// <param name="e">
        ///     Event args with updated value.
        /// </param>
        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = d as ListView;
            if (target == null)
            {
                // Enabling the behaviour on anything other than a ListView throws when the
                // property is first set, not silently.
                throw new ArgumentException("Target type not supported. Needs to be "
                                            + typeof(ListView).Name + ".");
            }
            
            // One behaviour instance is kept per ListView in a hidden attached property. Toggling
            // Enabled reuses it, so the Loaded handler is never added twice.
            var instance = (ListViewLastColumnFillBehavior)target.GetValue(BehaviorInstanceProperty);
            if (instance == null)
            {
                instance = new ListViewLastColumnFillBehavior(target);
                target.SetValue(BehaviorInstanceProperty, instance);
            }

            instance.Enabled = (bool)e.NewValue;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the <see cref="ListViewLastColumnFillBehavior"/> is enabled.
        /// </summary>
        public bool Enabled { get; set; } = true;

        private ListViewLastColumnFillBehavior(ListView target)
        {
            this.target = target;
            // The header presenter and scroll viewer exist only after the template is applied, so
            // the lookup waits for Loaded.
            this.target.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // If Loaded fires again, for example after the list is re-added to the tree, the size
            // and column handlers are subscribed again.
            rowPresenter = UiUtils.FindChild<GridViewHeaderRowPresenter>(target);
            scrollViewer = UiUtils.FindParent<ScrollViewer>(rowPresenter);

            target.SizeChanged += SizeChanged;

            // Only the columns present at load time are watched. Columns added later do not
            // trigger a resize when their width changes.
            foreach (var column in rowPresenter.Columns)
            {
                ((INotifyPropertyChanged)column).PropertyChanged += OnGridViewColumnPropertyChanged;
            }
        }

        private void SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateLastColumnWidth();
        }

        private void OnGridViewColumnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to any column's width, including the last column's own, leads to a
            // recalculation. Setting the last width can raise this event again, but the second
            // pass gives the same value.
            if ("ActualWidth".Equals(e.PropertyName))
            {
                UpdateLastColumnWidth();
            }
        }

        private void UpdateLastColumnWidth()
        {
            // When disabled, the last column keeps its current width. It is not reset.
            if (!Enabled)
            {
                return;
            }

            double otherColumnsWith = 0;
            // All columns except the last are summed. Count - 1 is the exclusive bound, so with
            // one column the sum is 0.
            for (int i = 0; i < rowPresenter.Columns.Count - 1; i++)
            {
                otherColumnsWith += rowPresenter.Columns[i].ActualWidth;
            }

            // Two pixels are taken off the viewer's width, presumably for its border. Example: a
            // 500-wide viewer, other columns of 100 and 150, and margins of 5 each give 500 - 2 -
            // 250 - 10 = 238.
            double totalWidth = scrollViewer.ActualWidth - 2;
            double marginWidth = rowPresenter.Margin.Left + rowPresenter.Margin.Right;

            // The width is clamped at 0 so a narrow view never produces a negative width. Last()
            // throws if there are no columns.
            rowPresenter.Columns.Last().Width = Math.Max(0, totalWidth - otherColumnsWith - marginWidth);
        }
    }
}
