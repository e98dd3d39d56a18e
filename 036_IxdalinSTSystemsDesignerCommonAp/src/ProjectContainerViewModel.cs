using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    /// <summary>
    /// The page that shows the opened project. When a project is opened the application navigates
    /// here; CurrentProject is the last opened one.
    /// </summary>
    internal class ProjectContainerViewModel : INotifyPropertyChanged
    {
        private readonly IProjectService _projectService;
        private readonly INavigationService _navigation;

        public event PropertyChangedEventHandler PropertyChanged = (s, e) => { };

        public ProjectContainerViewModel(IProjectService projectService, INavigationService navigation)
        {
            _projectService = projectService;
            _navigation = navigation;
            if (projectService.OpenedProjects is INotifyCollectionChanged changes)
            {
                changes.CollectionChanged += OnOpenedProjectsChanged;
            }
        }

        public IModelCollection<Project> OpenedProjects => _projectService.OpenedProjects;

        public Project CurrentProject => _projectService.OpenedProjects.LastOrDefault();

        private void OnOpenedProjectsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(nameof(CurrentProject)));
            // Navigating to an opened project (the start page's return to project, opening it
            // again) shows this page.
            foreach (Project project in e.OldItems ?? new Project[0])
            {
                _navigation.Unregister(project);
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Project project in e.NewItems)
                {
                    _navigation.Register(project, () => _navigation.Navigate(this));
                }

                _navigation.Navigate(this);
            }
        }
    }
}
