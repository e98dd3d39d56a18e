/*
 * Chooses where a view model is shown: a new window or dialog, or an area control found by id,
 * with a window as the fallback.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    internal class ViewSessionFactory : IViewSessionFactory
    {
        public ViewSessionBase<T> CreateViewSession<T>(T viewModel, ShowViewParameters parameters, IViewService viewService)
        {
            // get parameters defined in resources
            var parametersFromResources = GetParametersFromResources(viewModel, parameters?.Resources);
            parameters = ShowViewParameters.GetEffectiveParameters(parameters, parametersFromResources);

            var destinationAreaId = parameters?.DestinationAreaId;

            if (IsSpecifyingWindow(destinationAreaId))
            {
                return new WindowViewSession<T>(viewModel, parameters, viewService);
            }

            if (destinationAreaId == AreaId.SameAsOriginator)
            {
                // The originator's area id is used. An untracked originator, or one shown in a
                // window, yields a null id.
                destinationAreaId = viewService.TryFindSession(parameters?.Originator)?.ViewArea?.AreaId;
            }

            var viewAreaControl = ViewAreaHelper.TryFindViewAreaControlById(destinationAreaId);
            if (viewAreaControl != null)
            {
                return new AreaViewSession<T>(viewModel, viewAreaControl, parameters, viewService);
            }

            // fallback to a new window if no area id has been specified or the area is not declared
            return new WindowViewSession<T>(viewModel, parameters, viewService);
        }

        private static bool IsSpecifyingWindow(AreaId areaId)
        {
            return areaId == AreaId.NewDialog || areaId == AreaId.NewWindow;
        }

        private ShowViewParameters GetParametersFromResources<T>(T viewModel, IEnumerable<ResourceDictionary> resourceDictionaries)
        {
            var viewModelType = viewModel.GetType();
            // The first dictionary holding a ShowViewParameters for the type wins.
            var result = resourceDictionaries?.Select(d => d[viewModelType] as ShowViewParameters).FirstOrDefault(x => x != null)
                      ?? Application.Current.TryFindResource(viewModelType) as ShowViewParameters
                      ?? new ShowViewParameters();
            return result;
        }
    }
}
