using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl
{
    /// <summary>
    /// A list box item specialized for the <see cref="FlexibleGrid"/> control. For internal use only.
    /// </summary>
    public class FlexibleGridItem : ListBoxItem
    {
        /// <summary>
        /// Marks a container that was added recently.
        /// </summary>
        public static readonly DependencyProperty IsJustAddedProperty =
            DependencyProperty.Register("IsJustAdded", typeof(bool), typeof(FlexibleGridItem));

        static FlexibleGridItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlexibleGridItem), new FrameworkPropertyMetadata(typeof(FlexibleGridItem)));
        }

        public bool IsJustAdded
        {
            get { return (bool)GetValue(IsJustAddedProperty); }
            set { SetValue(IsJustAddedProperty, value); }
        }

        /// <summary>
        /// Calling the mouse-down handler on release lets the owning list box set SelectedItem
        /// before the normal button-up handling runs.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            OnMouseLeftButtonDown(e); // simulate mouse down so that SelectedItem is set, because the extended ListBoxItem is in the way
            base.OnMouseLeftButtonUp(e);
        }
    }
}
