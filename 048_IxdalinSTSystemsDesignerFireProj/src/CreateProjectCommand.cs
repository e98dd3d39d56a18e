/*
 * Exposes a command that logs the user action "New project" and asks the project service to create
 * a new project, passing a domain handler that is obtained from the injected factory on each
 * execution.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.UI;
    using Common.Projects;
    using Foundation;

    internal class CreateProjectCommand : ICreateProjectCommand
    {
        private readonly IProjectService _projectService;
        private readonly Func<IDomainProjectHandler> _handler;
        private readonly ILogger _logger;

        public CreateProjectCommand(IProjectService projectService, Func<IDomainProjectHandler> handler, ILogger logger)
        {
            _projectService = projectService;
            _handler = handler;
            _logger = logger;
        }

        /// <summary>
        /// The accessors discard handlers, since CanExecute always returns true and the command has
        /// no reason to raise this event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public string
            Title
        {
            get { return TextResources.Resources.NewProject; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _logger.UserAction("New project");
            _projectService.CreateNew(_handler());
        }
    }
}
