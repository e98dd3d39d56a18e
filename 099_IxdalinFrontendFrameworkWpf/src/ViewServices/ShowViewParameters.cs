using System;
using System.Collections.Generic;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    /// <summary>
    /// How and where a view model is shown. Every property may be left unset (null), so that
    /// several sets of parameters can be merged; a ShowViewParameters keyed by a view model type
    /// in the resources gives that type's defaults.
    /// </summary>
    public class ShowViewParameters
    {
        /// <summary>
        /// The area to show the view in, or NewDialog, NewWindow or SameAsOriginator; an unknown
        /// or unset area gives a dialog window.
        /// </summary>
        public AreaId DestinationAreaId { get; set; }

        /// <summary>
        /// The view to create, with the view model as its DataContext; unset shows the view model
        /// itself and lets data templates choose its view.
        /// </summary>
        public Type ViewType { get; set; }

        /// <summary>
        /// The view model that asks for the view: it gives the owner window and, for
        /// SameAsOriginator, the area.
        /// </summary>
        public object Originator { get; set; }

        public object ShowViewEffect { get; set; }

        public object HideViewEffect { get; set; }

        /// <summary>
        /// True keeps an area open when its last view closes.
        /// </summary>
        public bool? DoNotCloseEmptyArea { get; set; }

        /// <summary>
        /// Runs with the view model before the view is created.
        /// </summary>
        public Action<object> InitializeAction { get; set; }

        /// <summary>
        /// Dictionaries merged into the window or area that shows the view.
        /// </summary>
        public IList<ResourceDictionary> Resources { get; set; }

        /// <summary>
        /// Takes each property from <paramref name="parameters"/> where it is set there, else from
        /// <paramref name="defaults"/>; either may be null. Neither argument is changed.
        /// </summary>
        public static ShowViewParameters GetEffectiveParameters(ShowViewParameters parameters, ShowViewParameters defaults)
        {
            parameters = parameters ?? new ShowViewParameters();
            defaults = defaults ?? new ShowViewParameters();
            return new ShowViewParameters
            {
                DestinationAreaId = parameters.DestinationAreaId ?? defaults.DestinationAreaId,
                ViewType = parameters.ViewType ?? defaults.ViewType,
                Originator = parameters.Originator ?? defaults.Originator,
                ShowViewEffect = parameters.ShowViewEffect ?? defaults.ShowViewEffect,
                HideViewEffect = parameters.HideViewEffect ?? defaults.HideViewEffect,
                DoNotCloseEmptyArea = parameters.DoNotCloseEmptyArea ?? defaults.DoNotCloseEmptyArea,
                InitializeAction = parameters.InitializeAction ?? defaults.InitializeAction,
                Resources = parameters.Resources ?? defaults.Resources
            };
        }
    }
}
