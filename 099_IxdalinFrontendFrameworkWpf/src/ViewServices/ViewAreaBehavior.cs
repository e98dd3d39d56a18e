/*
 * Turns any FrameworkElement into a view area through the AreaId attached property. Setting the
 * property only subscribes to Loaded. On first load, a ViewArea with that id becomes the element's
 * DataContext, and the element's content or items are bound to it, so sessions added to the area
 * appear without further code. The element must not get an IViewArea DataContext any other way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ixdalin.Frontend.Framework.Wpf.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    public static class ViewAreaBehavior
    {
        public static readonly DependencyProperty AreaIdProperty =
            DependencyProperty.RegisterAttached("AreaId", typeof(AreaId), typeof(ViewAreaBehavior), new PropertyMetadata(null, OnAreaIdChanged));

        public static void SetAreaId(DependencyObject obj, AreaId value)
        {
            obj?.SetValue(AreaIdProperty, value);
        }

        public static AreaId GetAreaId(DependencyObject obj)
        {
            return (AreaId)obj?.GetValue(AreaIdProperty);
        }

        private static void OnAreaIdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var element = obj as FrameworkElement;
            if (element == null)
            {
                throw new NotSupportedException("ViewAreaBehavior is not supported for this type.");
            }

            if ((element.DataContext is IViewArea))
            {
                // An IViewArea DataContext here means the area is already installed or comes from
                // elsewhere, so a second AreaId assignment is rejected.
                throw new NotSupportedException($"Resetting the {AreaIdProperty.Name} is not supported.");
            }

            element.Loaded += OnLoaded;
            // A local null value stops the element from inheriting its parent's DataContext until
            // the ViewArea replaces it on load. An explicitly set DataContext is left alone.
            if (element.ReadLocalValue(FrameworkElement.DataContextProperty) == DependencyProperty.UnsetValue)
            {
                element.DataContext = null;
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            // Unsubscribing first makes installation happen once, even if the element is loaded
            // again later.
            element.Loaded -= OnLoaded;
            var areaId = GetAreaId(element);
            // A default AreaId installs nothing.
            if (areaId != default(AreaId))
            {
                InstallViewArea(element, areaId);
            }
        }

        private static void InstallViewArea(FrameworkElement element, AreaId areaId)
        {
            if (element.DataContext is IViewArea)
            {
                throw new NotSupportedException("Found conflicting view area definitions. One by DataContext, another one by ViewAreaBehavior.");
            }

            var viewArea = new ViewArea(areaId);
            element.DataContext = viewArea;
            InstallAutoContentBinding(element, viewArea);
        }

        private static void InstallAutoContentBinding(FrameworkElement targetElement, IViewArea source)
        {
            // Only these three element kinds get a binding. Single-content controls show
            // CurrentChild, and an ItemsControl lists all Children. Any other element just
            // receives the ViewArea as its DataContext.
            if (targetElement is ContentControl)
            {
                BindingOperations.SetBinding(targetElement, ContentControl.ContentProperty, new Binding(nameof(IViewArea.CurrentChild)) { Source = source });
            }
            else if (targetElement is TransitionPanel)
            {
                BindingOperations.SetBinding(targetElement, TransitionPanel.ContentProperty, new Binding(nameof(IViewArea.CurrentChild)) { Source = source });
            }
            else if (targetElement is ItemsControl)
            {
                BindingOperations.SetBinding(targetElement, ItemsControl.ItemsSourceProperty, new Binding(nameof(IViewArea.Children)) { Source = source });
            }
        }
    }
}
