/*
 * Drives the recent projects screen: the list of RecentProjectViewModel rows, a sortable view over
 * them, and commands to open, import, create and sort projects. Whenever the opened, opening or
 * recent collections change, it recomputes every row's Status from the project service and tracks
 * the last opened project's descriptor. Rows report IsActive changes back here, and that keeps at
 * most one row selected, falling back to the last opened project. Sort commands are enabled only
 * when they would change the current sort, and a temporary RequerySuggested subscription covers
 * bindings that are evaluated before a column header exists. After wiring, a project given by the
 * "file" configuration value is opened.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Ixdalin.ST.SystemsDesigner.Common.UI;
    using Ixdalin.ST.SystemsDesigner.Common.UI.Behaviors;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    public class RecentProjectsViewModel : INotifyPropertyChanged
    {
        private RecentProjectViewModel _currentProject;
        private IProjectService _projectService;
        private IConfiguration _configuration;
        private readonly ILogger _logger;
        /// <summary>
        /// True while subscribed to CommandManager.RequerySuggested. It prevents duplicate
        /// subscriptions and tells CanSort when to unsubscribe.
        /// </summary>
        private bool _isDelayedCommandRefreshPlanned;
        /// <summary>
        /// Written by UpdateStatus for each opened row it finds, so when several projects are open,
        /// the last one in Projects order wins. SelectLastProject and RecentProjectPropertyChanged
        /// use it as the selection fallback.
        /// </summary>
        private ProjectDescriptor _lastOpenedProjectDescriptor;

        public RecentProjectsViewModel(
            IEnumerable<Lazy<ICreateProjectCommand, OrderedMetadata>> createProjects,
            IProjectService projectService,
            IProjectRegistryService projectRegistryService,
            ViewModelCollection<ProjectDescriptor, RecentProjectViewModel> projectDescriptorCollection,
            Func<ProjectDescriptor, RecentProjectViewModel> projectsFactory,
            ViewModelCollectionFactory<Project, Project> projectCollectionFactory,
            INavigationService navigation,
            IConfiguration configuration,
            ILogger logger)
        {
            _projectService = projectService;
            _configuration = configuration;
            _logger = logger;
            // The commands are ordered by ascending Metadata.Order. Reading Value inside ToList
            // creates every command now, at construction.
            this.CreateProjectCommands = createProjects.OrderBy(s => s.Metadata.Order).Select(s => s.Value).ToList();
            this.OpenedProjects = projectCollectionFactory?.GetCollection("OpenedProjects");
            this.OpeningProjects = projectCollectionFactory?.GetCollection("OpeningProjects");

            this.Projects = projectDescriptorCollection;
            // GetProjectsCollectionView reads this.Projects rather than its argument, so Projects
            // must be assigned first.
            this.ProjectsView = GetProjectsCollectionView(this.Projects);

            // When the navigation service is triggered for the project service, the last opened
            // row is reselected before this screen is shown.
            navigation.Register(projectService, () =>
            {
                SelectLastProject();
                navigation.Navigate(this);
            });

            // The identity factory makes the items the Project objects themselves. Any change then
            // recomputes every row's status.
            this.OpenedProjects.SetFactory(s => s);
            this.OpenedProjects.CollectionChanged += (s, e) => { RefreshProjectStatus(); };

            this.OpeningProjects.SetFactory(p => p);
            this.OpeningProjects.CollectionChanged += (s, e) => { RefreshProjectStatus(); };

            this.Projects.SetFactory(projectsFactory);
            // Rows that already exist are subscribed here; rows added later are subscribed in the
            // CollectionChanged handler below.
            foreach (RecentProjectViewModel project in this.Projects)
            {
                project.PropertyChanged += this.RecentProjectPropertyChanged;
            }

            Projects.CollectionChanged += (s, e) =>
            {
                RefreshProjectStatus();
                // IsProjectsCollectionEmpty is computed, so its change has to be announced by
                // hand.
                this.Notify(this.PropertyChanged, nameof(IsProjectsCollectionEmpty));
                // Only the first item of an Add notification gets the IsActive handler.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    (e.NewItems[0] as RecentProjectViewModel).PropertyChanged += this.RecentProjectPropertyChanged;
                }
            };

            this.OpenFromDisk = new DelegateCommand(() =>
            {
                _logger.UserAction("Open from disk");
                projectService.Open();
            });

            this.Import = new DelegateCommand(() =>
            {
                _logger.UserAction("Import");
                projectService.Import();
            });

            this.GoToProjects = new DelegateCommand(
                () =>
                {
                    _logger.UserAction("Return to project");
                    // This always goes to the first opened project. The CanExecute below disables
                    // the command when none is open, and RefreshProjectStatus re-queries it.
                    navigation.Navigate(OpenedProjects[0]);
                },
                () => this.OpenedProjects.Count > 0);
            this.OpenProject = new DelegateCommand<RecentProjectViewModel>(p =>
            {
                var description = new Lazy<string>(() => $"Open project '{p.ProjectDescriptor.Name}'");
                _logger.UserAction(description);
                this.OpenProjectExecute(p);
            });

            // SortCommand toggles the direction on each click; the ascending and descending
            // variants force one direction.
            this.SortCommand = new DelegateCommand<GridViewColumnHeader>(header =>
            {
                var description = new Lazy<string>(() => $"Sort recent projects by '{header.Column.Header}'");
                _logger.UserAction(description);
                this.Sort(header);
            });

            this.SortAscendingCommand = new DelegateCommand<GridViewColumnHeader>(
                header =>
                {
                    var description = new Lazy<string>(() => $"Sort recent projects by '{header.Column.Header}', Ascending");
                    _logger.UserAction(description);
                    this.Sort(ListSortDirection.Ascending, header);
                },
                header => this.CanSort(ListSortDirection.Ascending, header));

            this.SortDescendingCommand = new DelegateCommand<GridViewColumnHeader>(
                header =>
                {
                    var description = new Lazy<string>(() => $"Sort recent projects by '{header.Column.Header}', Descending");
                    _logger.UserAction(description);
                    this.Sort(ListSortDirection.Descending, header);
                },
                header => this.CanSort(ListSortDirection.Descending, header));

            // The initial SortDescription on LastModified has to be reflected in the sort
            // commands' enabled state.
            RefreshSortCommandsCanExecute();

            // This runs last, so all collection handlers are already attached when the service
            // starts opening the file.
            OpenProjectFromCommandLineParameter();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModelCollection<Project, Project> OpenedProjects { get; private set; }

        public ViewModelCollection<Project, Project> OpeningProjects { get; private set; }

        public RecentProjectViewModel CurrentProject
        {
            get => _currentProject;
            set
            {
                // There is no equality check here, so every assignment raises a notification, even
                // when the value is the same.
                _currentProject = value;
                this.Notify(this.PropertyChanged);
            }
        }

        public DelegateCommand OpenFromDisk { get; private set; }

        public DelegateCommand Import { get; private set; }

        public DelegateCommand GoToProjects { get; private set; }

        public DelegateCommand<RecentProjectViewModel> OpenProject { get; private set; }

        public IEnumerable<ICreateProjectCommand> CreateProjectCommands { get; private set; }

        public ViewModelCollection<ProjectDescriptor, RecentProjectViewModel> Projects { get; private set; }

        public ICollectionView ProjectsView { get; private set; }

        public DelegateCommand<GridViewColumnHeader> SortCommand { get => _sortCommands.Sort; private set => _sortCommands.Sort = value; }

        public DelegateCommand<GridViewColumnHeader> SortAscendingCommand { get => _sortCommands.Ascending; private set => _sortCommands.Ascending = value; }

        public DelegateCommand<GridViewColumnHeader> SortDescendingCommand { get => _sortCommands.Descending; private set => _sortCommands.Descending = value; }

        public bool IsProjectsCollectionEmpty => !(this.Projects.Any());

        private void OpenProjectExecute(RecentProjectViewModel project)
        {
            if (project != null)
            {
                _projectService.Open(project.ProjectDescriptor);
            }
        }

        /// <summary>
        /// Every row is deselected first; then only the row whose descriptor equals (==) the last
        /// opened one is selected. If none matches, CurrentProject becomes null and nothing stays
        /// selected.
        /// </summary>
        private void SelectLastProject()
        {
            if (this.Projects.Any())
            {
                this.Projects.ForEach(p => p.IsSelected = false);
                this.CurrentProject = this.Projects.FirstOrDefault(p => p.ProjectDescriptor == _lastOpenedProjectDescriptor);
                if (CurrentProject != null)
                {
                    this.CurrentProject.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// This reacts only to IsActive, and it only writes IsSelected, so it does not trigger
        /// itself again. Example: with rows A (current) and B, if B becomes active, the loop
        /// selects B and clears A. If B then becomes inactive, the loop clears all rows,
        /// isAnySelected stays false, and the last opened project's row is selected again.
        /// </summary>
        private void RecentProjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RecentProjectViewModel.IsActive))
            {
                bool isAnySelected = false;
                // A current row that has just become inactive keeps its selection instead of being
                // cleared by the loop.
                if (sender == this.CurrentProject && !this.CurrentProject.IsActive)
                {
                    this.CurrentProject.IsSelected = true;
                    isAnySelected = true;
                }
                else
                {
                    foreach (var project in this.Projects)
                    {
                        project.IsSelected = project == sender && project.IsActive;
                        if (project.IsSelected && !isAnySelected)
                        {
                            isAnySelected = true;
                        }
                    }
                }

                if (!isAnySelected)
                {
                    if (this.CurrentProject != null && _lastOpenedProjectDescriptor == this.CurrentProject.ProjectDescriptor)
                    {
                        this.CurrentProject.IsSelected = true;
                    }
                    else if (_lastOpenedProjectDescriptor != null)
                    {
                        var selectedProject = this.Projects.FirstOrDefault(p => p.ProjectDescriptor == _lastOpenedProjectDescriptor);
                        if (selectedProject != null)
                        {
                            selectedProject.IsSelected = true;
                        }
                    }
                }
            }
        }

        private ICollectionView GetProjectsCollectionView(object source)
        {
            // GetDefaultView returns the same view for every binding to this collection, so the
            // sort descriptions here also apply to the list UI. The initial order is by
            // ProjectDescriptor.LastModified, descending, so the newest project comes first.
            var view = CollectionViewSource.GetDefaultView(this.Projects);

            const string lastModifiedSort = nameof(RecentProjectViewModel.ProjectDescriptor) + "." + nameof(ProjectDescriptor.LastModified);
            view.SortDescriptions.Add(new SortDescription(lastModifiedSort, ListSortDirection.Descending));
            return view;
        }

        private string GetColumnSortingMember(GridViewColumnHeader header)
        {
            // The column is found by reference equality between its Header and the clicked
            // header's Content. A null header yields a null column.
            var column = (header?.Parent as GridViewHeaderRowPresenter)?.Columns.FirstOrDefault(col => col.Header == header.Content);
            return ListViewExtension.GetSortingMemberPath(column);
        }

        /// <summary>
        /// If the column is already sorted ascending, it switches to descending; otherwise it sorts
        /// ascending. Example: the default LastModified-descending view, clicked on that same
        /// column, sorts ascending, and a second click sorts descending.
        /// </summary>
        private void Sort(GridViewColumnHeader header)
        {
            var sortingMemberPath = GetColumnSortingMember(header);

            var canSortAscending = CanSort(ListSortDirection.Ascending, sortingMemberPath);
            Sort(canSortAscending ? ListSortDirection.Ascending : ListSortDirection.Descending, sortingMemberPath);
        }

        private void Sort(ListSortDirection direction, GridViewColumnHeader header)
        {
            var sortingMemberPath = GetColumnSortingMember(header);
            Sort(direction, sortingMemberPath);
        }

        private void Sort(ListSortDirection direction, string sortingMemberPath)
        {
            // Clearing first keeps a single sort key, so the view is never sorted by two columns
            // at once.
            ProjectsView.SortDescriptions.Clear();
            this.ProjectsView.SortDescriptions.Add(new SortDescription(sortingMemberPath, direction));

            // This might change the value of CanSort
            RefreshSortCommandsCanExecute();
        }

        private void RefreshSortCommandsCanExecute()
        {
            this.SortAscendingCommand.RaiseCanExecuteChanged();
            this.SortDescendingCommand.RaiseCanExecuteChanged();
        }

        private void SubscribeDelayedCommandsRefresh()
        {
            // Each RequerySuggested re-queries both sort commands, until a CanSort call with a
            // real header unsubscribes.
            CommandManager.RequerySuggested += this.OnCommandManagerRequerySuggested;
            _isDelayedCommandRefreshPlanned = true;
        }

        private void UnsubscribeDelayedCommandsRefresh()
        {
            CommandManager.RequerySuggested -= this.OnCommandManagerRequerySuggested;
            _isDelayedCommandRefreshPlanned = false;
        }

        private void OnCommandManagerRequerySuggested(object sender, EventArgs e)
        {
            RefreshSortCommandsCanExecute();
        }

        /// <summary>
        /// In both cases the result is still computed from the header's sorting member path.
        /// </summary>
        private bool CanSort(ListSortDirection direction, GridViewColumnHeader header)
        {
            // If it is called from XAML, we need to subscribe for changes -> no GridViewColumnHeader available yet
            if (header == null && !_isDelayedCommandRefreshPlanned)
            {
                SubscribeDelayedCommandsRefresh();
            }

            // If the GridViewColumnHeader is not null, the necessary changes have happened
            // We can stop listening for changes
            if (header != null && _isDelayedCommandRefreshPlanned)
            {
                UnsubscribeDelayedCommandsRefresh();
            }

            var sortingMemberPath = GetColumnSortingMember(header);
            return CanSort(direction, sortingMemberPath);
        }

        private bool CanSort(ListSortDirection direction, string sortingMemberPath)
        {
            // Returns false only when the view is already sorted by this exact path and direction.
            // With the initial view, descending on LastModified is disabled while ascending is
            // enabled.
            return !this.ProjectsView.SortDescriptions.Any(descr => descr.PropertyName == sortingMemberPath && descr.Direction == direction);
        }

        private void RefreshProjectStatus()
        {
            // Both service lists are copied once per refresh and then reused for every row.
            var openedItems = _projectService.OpenedProjects.ToList();
            var openingItems = _projectService.OpeningProjects.ToList();
            this.Projects.ForEach(s =>
            {
                this.UpdateStatus(s, openedItems, openingItems);
            });

            // Update CanExecute to reflect any changes in the opened projects.
            GoToProjects.RaiseCanExecuteChanged();
        }

        private void UpdateStatus(RecentProjectViewModel s, List<Project> openedItems, List<Project> openingItems)
        {
            // This searches the opened list. An opened match takes priority over the opening list.
            var openingProject = openedItems.FirstOrDefault(e => e.Descriptor == s.ProjectDescriptor);
            if (openingProject != null)
            {
                s.Status.Value = RecentProjectStatus.Opened;

                // Save the last opened project descriptor
                _lastOpenedProjectDescriptor = openingProject.Descriptor;
                // Opened rows are marked selected here, but rows that are not opened keep whatever
                // selection they had.
                s.IsSelected = true;
            }
            else
            {
                if (openingItems.Any(e => e.Descriptor == s.ProjectDescriptor))
                {
                    s.Status.Value = RecentProjectStatus.Opening;
                }
                else
                {
                    s.Status.Value = RecentProjectStatus.Closed;
                }
            }
        }

        private void OpenProjectFromCommandLineParameter()
        {
            // A missing or empty "file" value opens nothing.
            var projectFilePath = _configuration.GetValue<string>("file");
            if (!string.IsNullOrEmpty(projectFilePath))
            {
                _projectService.Open(projectFilePath);
            }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the sort command properties
        /// already have storage when the constructor assigns them.
        /// </summary>
        private readonly SortCommands _sortCommands = new SortCommands();

        /// <summary>
        /// The column sort commands, held apart so that this view model's type loads where WPF is
        /// missing (the API's container registers it under Mono); same commands as before.
        /// </summary>
        private sealed class SortCommands
        {
            /// <summary>
            /// Plain mutable fields, written only through the Sort command properties of the outer
            /// class.
            /// </summary>
            public DelegateCommand<GridViewColumnHeader> Sort;
            public DelegateCommand<GridViewColumnHeader> Ascending;
            public DelegateCommand<GridViewColumnHeader> Descending;
        }
    }
}
