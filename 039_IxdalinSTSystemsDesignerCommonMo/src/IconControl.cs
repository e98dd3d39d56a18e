/*
 * A canvas that shows a pooled icon for the Node in its DataContext, borrowing the icon from the
 * IconsPool and returning it when the control unloads or when the node or pool changes. Each
 * update first hands back the current icon, then takes a new one along with the key the pool
 * returns, and sizes itself to that icon. The key is kept in a field so that the same icon can
 * later be stored back under it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    public class IconControl : Canvas
    {
        /// <summary>
        /// Changing the pool triggers the same release-then-fetch cycle as a DataContext change.
        /// </summary>
        public static readonly DependencyProperty PoolProperty = DependencyProperty.Register("Pool", typeof(IconsPool), typeof(IconControl), new PropertyMetadata(null, OnPoolChanged));
        private Canvas _icon;
        private string _ctn;

        public IconControl()
        {
            Unloaded += OnUnloaded;
            DataContextChanged += OnDataContextChanged;
        }

        public IconsPool Pool
        {
            get { return (IconsPool)GetValue(PoolProperty); }
            set { SetValue(PoolProperty, value); }
        }

        private static void OnPoolChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as IconControl)?.UpdateIcon();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ReleaseIcon();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            ReleaseIcon();

            if (DataContext is Node node && Pool != null)
            {
                _icon = Pool.Get(node, out _ctn);
                Children.Add(_icon);
                // Canvas does not size itself from its children, so the icon's size is copied onto
                // the control.
                Height = _icon.Height;
                Width = _icon.Width;
            }
        }

        private void ReleaseIcon()
        {
            // An icon is handed back only when a pool, an icon and a non-empty key are all
            // present.
            if (Pool != null && _icon != null && !string.IsNullOrEmpty(_ctn))
            {
                Children.Remove(_icon);
                Pool.Store(_icon, _ctn);
                _icon = null;
                _ctn = null;
            }
        }
    }
}
