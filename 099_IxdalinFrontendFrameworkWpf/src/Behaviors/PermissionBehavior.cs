/*
 * Applies permission checks to WPF elements through attached properties. An element whose Area
 * becomes non-blank checks permission each time it loads. It looks up the PermissionService
 * resource, which is either an IWpfPermissionService or an ObjectDataProvider that wraps one, and
 * writes HasPermission on the element and on each of its InputBindings. When HasPermission turns
 * false, the element's Enforce mode decides what is forced: a disabled state, or read-only for
 * DataGrid and TextBoxBase, with the matching bindings cleared first. An input binding's
 * IDelegateCommand gets HasPermission set to false. Nothing here reverses these changes if
 * permission later turns true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public static class PermissionBehavior
    {
        /// <summary>
        /// Defaults to true, and GetHasPermission also reads a null object as true.
        /// </summary>
        public static readonly DependencyProperty HasPermissionProperty =
            DependencyProperty.RegisterAttached(
                "HasPermission",
                typeof(bool),
                typeof(PermissionBehavior),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None, OnHasPermissionChanged));

        private const string PermissionserviceKey = "PermissionService";

        /// <summary>
        /// Inherits, so descendants that take the value also hook Loaded and run their own check.
        /// </summary>
        public static readonly DependencyProperty AreaProperty =
            DependencyProperty.RegisterAttached(
                "Area",
                typeof(string),
                typeof(PermissionBehavior),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.Inherits,
                    OnAreaChanged));

        public static readonly DependencyProperty EnforceProperty =
            DependencyProperty.RegisterAttached(
                "Enforce",
                typeof(PermissionEnforcementEnum),
                typeof(PermissionBehavior),
                new FrameworkPropertyMetadata(
                    PermissionEnforcementEnum.None,
                    FrameworkPropertyMetadataOptions.None,
                    OnEnforceChanged));

        public static bool GetHasPermission(DependencyObject obj)
        {
            if (obj == null)
            {
                return true;
            }

            return (bool)obj.GetValue(HasPermissionProperty);
        }

        public static void SetHasPermission(DependencyObject obj, bool value)
        {
            obj?.SetValue(HasPermissionProperty, value);
        }

        private static void OnHasPermissionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to false is acted on.
            if (!(bool)e.NewValue)
            {
                // OnEnforceChanged reads HasPermission and Enforce from d itself and ignores the
                // arguments. An InputBinding is not a FrameworkElement, so for it only the command
                // step below has any effect.
                OnEnforceChanged(d, e);

                if (d is InputBinding inputBinding)
                {
                    if (inputBinding.Command is IDelegateCommand delegateCommand)
                    {
                        delegateCommand.HasPermission = false;
                    }
                }
            }
        }

        public static string GetArea(DependencyObject obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }

            return (string)obj.GetValue(AreaProperty);
        }

        public static void SetArea(DependencyObject obj, string value)
        {
            obj?.SetValue(AreaProperty, value);
        }

        private static void OnAreaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement frameworkElement)
            {
                // Hooks Loaded only on a change from blank to non-blank and unhooks it on the
                // reverse change, so switching between two areas keeps a single handler.
                if (!string.IsNullOrWhiteSpace(e.NewValue as string) && string.IsNullOrWhiteSpace(e.OldValue as string))
                {
                    frameworkElement.Loaded += OnFrameworkElementLoaded;
                }

                if (string.IsNullOrWhiteSpace(e.NewValue as string) && !string.IsNullOrWhiteSpace(e.OldValue as string))
                {
                    frameworkElement.Loaded -= OnFrameworkElementLoaded;
                }
            }
        }

        public static PermissionEnforcementEnum GetEnforce(DependencyObject obj)
        {
            if (obj == null)
            {
                return PermissionEnforcementEnum.None;
            }

            return (PermissionEnforcementEnum)obj.GetValue(EnforceProperty);
        }

        public static void SetEnforce(DependencyObject obj, PermissionEnforcementEnum value)
        {
            obj?.SetValue(EnforceProperty, value);
        }

        /// <summary>
        /// Enforcement runs when Enforce changes while HasPermission is false, and again when
        /// HasPermission changes to false.
        /// </summary>
        private static void OnEnforceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // With permission granted, nothing is changed.
            if (d is FrameworkElement frameworkElement && !GetHasPermission(frameworkElement))
            {
                PermissionEnforcementEnum enforcement = GetEnforce(frameworkElement);
                switch (enforcement)
                {
                    case PermissionEnforcementEnum.DisableControl:
                        // Clearing the binding first keeps a later binding update from restoring
                        // the forced value.
                        BindingOperations.ClearBinding(frameworkElement, UIElement.IsEnabledProperty);
                        frameworkElement.IsEnabled = false;

                        BindingOperations.ClearBinding(frameworkElement, UIElement.AllowDropProperty);
                        frameworkElement.AllowDrop = false;
                        break;
                    case PermissionEnforcementEnum.ReadOnlyControl:
                        // Both IsReadOnly bindings are cleared on any element, but each value is
                        // set only on the matching type; other elements only lose AllowDrop.
                        // Enforce values outside the two cases leave the element untouched.
                        BindingOperations.ClearBinding(frameworkElement, DataGrid.IsReadOnlyProperty);
                        if (d is DataGrid dataGrid)
                        {
                            dataGrid.IsReadOnly = true;
                        }

                        BindingOperations.ClearBinding(frameworkElement, TextBoxBase.IsReadOnlyProperty);
                        if (d is TextBoxBase textBoxBase)
                        {
                            textBoxBase.IsReadOnly = true;
                        }

                        BindingOperations.ClearBinding(frameworkElement, UIElement.AllowDropProperty);
                        frameworkElement.AllowDrop = false;
                        break;
                }
            }
        }

        private static void OnFrameworkElementLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement)
            {
                string area = GetArea(frameworkElement);
                // TryFindResource searches the element's resources, then its ancestors' resources,
                // then the application's.
                var applicationService = frameworkElement.TryFindResource(PermissionserviceKey);
                var iwpfPermissionService = applicationService as IWpfPermissionService;
                if (applicationService is ObjectDataProvider odp)
                {
                    // An ObjectDataProvider resource supplies the service through its Data
                    // property.
                    iwpfPermissionService = odp.Data as IWpfPermissionService;
                }

                // Without a service nothing is written, so HasPermission keeps its previous value.
                if (iwpfPermissionService != null)
                {
                    var hasPermission = iwpfPermissionService.HasPermission(area);
                    SetHasPermission(frameworkElement, hasPermission);
                    foreach (InputBinding frameworkElementInputBinding in frameworkElement.InputBindings)
                    {
                        var inputBindingArea = GetArea(frameworkElementInputBinding);

                        // An input binding without its own Area is checked against the element's
                        // area.
                        if (string.IsNullOrWhiteSpace(inputBindingArea))
                        {
                            inputBindingArea = area;
                        }

                        SetHasPermission(frameworkElementInputBinding, iwpfPermissionService.HasPermission(inputBindingArea));
                    }
                }
            }
        }
    }
}
