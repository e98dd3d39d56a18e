using System;
using System.Collections.Generic;
using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Raises Loaded once every given element has loaded (at once when all are loaded already).
    /// </summary>
    public class ChildrenLoadingWaitingHelper
    {
        private readonly HashSet<FrameworkElement> _waiting = new HashSet<FrameworkElement>();

        public event EventHandler Loaded;

        public void WaitForItemsLoading(int count, Func<int, FrameworkElement> getItem)
        {
            for (int i = 0; i < count; i++)
            {
                var element = getItem(i);
                if (element != null && !element.IsLoaded && _waiting.Add(element))
                {
                    element.Loaded += OnElementLoaded;
                }
            }

            if (_waiting.Count == 0)
            {
                Loaded?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.Loaded -= OnElementLoaded;
            if (_waiting.Remove(element) && _waiting.Count == 0)
            {
                Loaded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
