using System.Linq;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    /// <summary>
    /// Finds the element that hosts a view area, i.e. whose DataContext is the IViewArea, in the
    /// open windows of the application.
    /// </summary>
    public static class ViewAreaHelper
    {
        /// <summary>
        /// Windows are searched in the order the application lists them; null when no window has
        /// an area with this id, or the id is null.
        /// </summary>
        public static FrameworkElement TryFindViewAreaControlById(AreaId areaId)
        {
            if (areaId == null || Application.Current == null)
            {
                return null;
            }

            return Application.Current.Windows
                .OfType<Window>()
                .SelectMany(w => new FrameworkElement[] { w }.Concat(UiUtils.FindChildren<FrameworkElement>(w)))
                .FirstOrDefault(e => (e.DataContext as IViewArea)?.AreaId == areaId);
        }
    }
}
