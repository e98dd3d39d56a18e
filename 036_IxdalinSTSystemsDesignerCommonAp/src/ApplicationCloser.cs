/*
 * Connects application closing to the project service and to navigation. CanClose reports whether
 * all projects could be closed. Close navigates to this closer on the UI context, where the action
 * registered by Application closes the main window.
 */
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class ApplicationCloser : IApplicationCloser
    {
        private readonly INavigationService _navigation;
        private readonly IDispatcherWrapper _dispatcherWrapper;
        private readonly IProjectService _projectService;

        public ApplicationCloser(INavigationService navigation, IDispatcherWrapper dispatcherWrapper, IProjectService projectService)
        {
            _navigation = navigation;
            _dispatcherWrapper = dispatcherWrapper;
            _projectService = projectService;
        }

        public Task<bool> CanClose()
        {
            return _projectService.CloseAll();
        }

        public void Close()
        {
            // Navigating to this instance runs whatever action was registered for it.
            _dispatcherWrapper.InvokeInUIContext(() => _navigation.Navigate(this));
        }
    }
}
