/*
 * Builds the model's main screen from a set of project configuration views and shows the one with
 * the lowest order first. The constructor registers a navigation callback for each view, for each
 * view's service and for the runtime. Activating a view swaps the current main and side content,
 * navigates to this model and raises change notifications so bound UI can refresh.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
   using Ixdalin.ST.SystemsDesigner.Foundation;
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Linq;

   public partial class ModelRepresentation : INotifyPropertyChanged, IDisposable
   {
      private readonly INavigationService _navigation;
      private readonly IEnumerable<IProjectConfigurationView> _projectViews;

      private bool _isDisposed;

      /// <summary>
      /// Starts with an empty handler, so it can be raised without a null check.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged = (c, e) => {};

      public ModelRepresentation(IRuntimeContext runtimeContext, IModelErrorsViewerProvider errorsViewerProvider,
                                 IEnumerable<Lazy<IProjectConfigurationView, OrderedMetadata>> projectViews,
                                 INavigationService navigation)
      {
         #region Check Parameters

         ArgumentChecker.ThrowIfNullFast(errorsViewerProvider);

         #endregion

         RuntimeContext = runtimeContext;
         _navigation = navigation;

         Errors = errorsViewerProvider.ErrorsViewer;

         // Define the first view
         var firstViewOrder = projectViews.Min(lazy => lazy.Metadata.Order);
         // If several views share the lowest order, the first in sequence wins: for orders 2, 1,
         // 1, the second view is shown.
         var firstProjectView = projectViews.First(lazy => lazy.Metadata.Order == firstViewOrder).Value;
         CurrentMainContent = firstProjectView.MainContent;
         CurrentSideContent = firstProjectView.SideContent;

         // This is a deferred query, so each enumeration reads Lazy.Value again. That returns the
         // same cached instance each time, so the reference comparison below still matches views.
         _projectViews = projectViews.Select(lazy => lazy.Value);

         _projectViews.ForEach(view =>
         {
            navigation.Register(view, () =>
            {
               // The view switch runs only when the runtime allows a transaction to start;
               // otherwise the request is ignored.
               if (runtimeContext.Runtime.CanStartTransaction(".ctor"))
               {
                  NavigateTo(navigation, view);

                  // Every other view is deactivated before the chosen one is activated, so only
                  // the chosen view stays active.
                  _projectViews.Where(v => v != view).ForEach(v => v.SetActive(false));
                  view.SetActive(true);
               }
            });

            if (view.Service != null)
            {
               // Navigating to a view's service redirects to the view itself.
               navigation.Register(view.Service, () =>
               {
                  navigation.Navigate(view);
               });
            }
         });

         navigation.Register(RuntimeContext.Runtime, () =>
         {
            navigation.Navigate(this);
         });
      }

      public IRuntimeContext RuntimeContext { get; private set; }

      public object Errors { get; private set; }

      public object CurrentMainContent { get; set; }

      public object CurrentSideContent { get; set; }

      /// <inheritdoc />
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      private void NavigateTo(INavigationService navigation, IProjectConfigurationView page)
      {
         CurrentMainContent = page.MainContent;
         CurrentSideContent = page.SideContent;

         navigation.Navigate(this);

         // Property names are passed as strings, so they must be updated if the properties are
         // renamed.
         PropertyChanged(this, new PropertyChangedEventArgs("CurrentMainContent"));
         PropertyChanged(this, new PropertyChangedEventArgs("CurrentSideContent"));
      }
   }
}
