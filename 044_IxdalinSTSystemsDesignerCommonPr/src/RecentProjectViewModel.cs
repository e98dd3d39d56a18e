/*
 * Represents one entry of the recent projects list around a ProjectDescriptor. Its commands log a
 * user action through the logger and then pass the descriptor to the project service. Renaming
 * takes two steps: RenameCommand copies the descriptor's current name into ProjectName and turns
 * on IsRenaming, then ApplyRenameCommand turns editing off and asks the service to rename only
 * when the edited name is non-empty and differs. Each settable property raises a change
 * notification only when its value actually changes. Status is written from outside this class.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Projects.UI
{
    using System;
    using System.ComponentModel;
    using Ixdalin.ST.SystemsDesigner.Common.UI;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    public class RecentProjectViewModel : INotifyPropertyChanged
    {
        private readonly IProjectService _projectService;
        private readonly ILogger _logger;
        private bool _isRenaming;
        private string _projectName;
        private bool _isActive;
        private bool _isSelected;

        /// <summary>
        /// Holds the Opened, Opening or Closed state, assigned by the owning list view model
        /// whenever the opened or opening projects change.
        /// </summary>
        public Property<RecentProjectStatus> Status { get; private set; } = new Property<RecentProjectStatus>();

        public RecentProjectViewModel(ProjectDescriptor projectDescriptor, IProjectService projectService, ILogger logger)
        {
            this.ProjectDescriptor = projectDescriptor;
            _projectService = projectService;
            _logger = logger;

            this.DuplicateCommand = new DelegateCommand(this.Duplicate);
            this.DeleteCommand = new DelegateCommand(this.Delete);
            this.RenameCommand = new DelegateCommand(this.Rename);
            // ApplyRenameCommand commits the edit that RenameCommand starts; the edited text lives
            // in ProjectName until then.
            this.ApplyRenameCommand = new DelegateCommand(this.OnNewNameProvided);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ProjectDescriptor ProjectDescriptor { get; private set; }

        public DelegateCommand DuplicateCommand { get; private set; }

        public DelegateCommand DeleteCommand { get; private set; }

        public DelegateCommand RenameCommand { get; private set; }

        public DelegateCommand ApplyRenameCommand { get; private set; }

        public bool IsRenaming
        {
            get => _isRenaming;
            set
            {
                // Assigning the current value again raises nothing, which is why
                // RefreshProjectName has to pass through null to force a notification.
                if (value != _isRenaming)
                {
                    _isRenaming = value;
                    this.Notify(this.PropertyChanged);
                }
            }
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (value != _isActive)
                {
                    _isActive = value;
                    this.Notify(this.PropertyChanged);
                }
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    this.Notify(this.PropertyChanged);
                }
            }
        }

        public string ProjectName
        {
            get => _projectName;
            set
            {
                if (value != _projectName)
                {
                    _projectName = value;
                    this.Notify(this.PropertyChanged);
                }
            }
        }

        private void Duplicate()
        {
            // The message is wrapped in a Lazy, so the string is only formatted if the logger
            // reads its Value.
            var description = new Lazy<string>(() => $"Duplicate project '{this.ProjectDescriptor.Name}'");
            _logger.UserAction(description);
            _projectService.Duplicate(this.ProjectDescriptor);
        }

        private void Delete()
        {
            var description = new Lazy<string>(() => $"Delete project '{this.ProjectDescriptor.Name}'");
            _logger.UserAction(description);
            _projectService.Delete(this.ProjectDescriptor);
        }

        private void Rename()
        {
            var description = new Lazy<string>(() => $"Rename project '{this.ProjectDescriptor.Name}'");
            _logger.UserAction(description);

            // We have to update the project name, in case it has been changed
            // by the case preserving algorithm.
            RefreshProjectName();
            this.IsRenaming = true;
        }

        /// <summary>
        /// Updates the <see cref="ProjectName"/> to current project name
        /// </summary>
        /// <remarks>
        /// Workaround for a WPF issue.
        /// It has to trigger an actual change, otherwise it will use the old cached value.
        /// </remarks>
        private void RefreshProjectName()
        {
            // The setter ignores equal values, so two real changes are needed here. For example,
            // if ProjectName is already "Alpha" and the descriptor is "Alpha", assigning "Alpha"
            // alone would raise no notification.
            ProjectName = null;
            ProjectName = ProjectDescriptor.Name;
        }

        private void OnNewNameProvided()
        {
            // This is logged before the checks below, so it is also recorded when the name is
            // empty or unchanged.
            var description = new Lazy<string>(() => $"Renamed project to '{this.ProjectName}'");
            _logger.UserAction(description);

            // Editing mode ends whether or not a rename follows.
            this.IsRenaming = false;
            // The comparison is ordinal and case-sensitive. With descriptor "Alpha", typing
            // "alpha" calls Rename, while typing "Alpha" or leaving the field empty does nothing.
            if (!string.IsNullOrEmpty(this.ProjectName) && this.ProjectDescriptor.Name != this.ProjectName)
            {
                _projectService.Rename(this.ProjectDescriptor, this.ProjectName, true);
            }
        }
    }
}
