/*
 * Shows a view model as a child of an area control whose DataContext is an IViewArea, and closes
 * it again. Start merges the shared resources, applies the show effect, adds the child and watches
 * the hosting window. Close undoes these steps and notifies closed subscribers. When the area
 * becomes empty, Close also closes the session that owns the enclosing view. The constructor
 * throws ArgumentException if the control does not already carry its IViewArea.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ixdalin.Frontend.Framework.Wpf.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    internal class AreaViewSession<T> : ViewSessionBase<T>
    {
        private readonly IViewService viewService;
        private readonly FrameworkElement areaControl;
        private readonly ShowViewParameters parameters;
        private readonly IViewArea area;
        /// <summary>
        /// Holds the object added to area.Children, either the view model or a created view. Close
        /// removes exactly this object.
        /// </summary>
        private object areaChildEntry;
        private Window parentWindow;

        public override IViewArea ViewArea => area;

        public AreaViewSession(T viewModel, FrameworkElement areaControl, ShowViewParameters parameters, IViewService viewService)
            : base(viewModel)
        {
            this.viewService = viewService;
            this.areaControl = areaControl;
            this.parameters = parameters;
            this.area = areaControl.DataContext as IViewArea
                     ?? throw new ArgumentException($"{nameof(areaControl)}.DataContext must contain {nameof(IViewArea)}", nameof(areaControl));
        }

        public override void Start()
        {
            AddResourcesToArea(parameters?.Resources);
            area.ViewEffect = parameters?.ShowViewEffect;

            areaChildEntry = CreateAreaChild();
            area.Children.Add(areaChildEntry);

            parentWindow = GetWindow();
            if (parentWindow != null)
            {
                parentWindow.Closed += OnParentWindowClosed;
            }
        }

        public override void Close(ViewReturnCode returnCode)
        {
            if (parentWindow != null)
            {
                parentWindow.Closed -= OnParentWindowClosed;
            }

            area.ViewEffect = parameters?.HideViewEffect;

            // A false result means the child is already gone, so a repeated Close returns without
            // notifying subscribers a second time.
            if (!area.Children.Remove(areaChildEntry))
            {
                return;
            }

            NotifyOnClosedSubscribers(returnCode);
            if (area.Children.Count == 0)
            {
                // A null parameters object counts as allowing the empty area to close. Only an
                // explicit true keeps it open.
                if (parameters?.DoNotCloseEmptyArea != true)
                {
                    // The parent session runs its own Close. For example, an area inside a dialog
                    // closes that dialog once its last child leaves.
                    TryFindParentViewSession(areaControl)?.Close(ViewReturnCode.Close);
                }
            }
        }

        public override Window GetWindow()
        {
            return Window.GetWindow(areaControl);
        }

        private void OnParentWindowClosed(object sender, EventArgs e)
        {
            Close(ViewReturnCode.Close);
        }

        private IViewSession TryFindParentViewSession(FrameworkElement startElement)
        {
            var element = startElement;
            while (element != null)
            {
                // The walk moves to the parent before the first lookup, so the area control's own
                // DataContext, the IViewArea, is never matched. The loop ends when no parent is
                // left.
                element = UiUtils.FindParent<FrameworkElement>(element);
                var viewSession = viewService.TryFindSession(element?.DataContext);
                if (viewSession != null)
                {
                    return viewSession;
                }
            }

            return null;
        }

        private object CreateAreaChild()
        {
            if (parameters?.ViewType == null)
            {
                return ViewModel;
            }

            // A ViewType needs a public parameterless constructor. Only FrameworkElement instances
            // get the view model as DataContext; other objects are added as they are.
            var objectToShow = Activator.CreateInstance(parameters.ViewType);
            if (objectToShow is FrameworkElement feToShow)
            {
                feToShow.DataContext = ViewModel;
            }

            return objectToShow;
        }

        private void AddResourcesToArea(IList<ResourceDictionary> resourceDictionaries)
        {
            if (resourceDictionaries == null)
            {
                return;
            }

            var mergedDictionaries = areaControl.Resources.MergedDictionaries;
            foreach (var resourceDictionary in resourceDictionaries)
            {
                // The Contains check stops a dictionary from being merged twice when several
                // sessions show in the same area with the same shared resource list.
                if (!mergedDictionaries.Contains(resourceDictionary))
                {
                    mergedDictionaries.Add(resourceDictionary);
                }
            }
        }
    }
}
