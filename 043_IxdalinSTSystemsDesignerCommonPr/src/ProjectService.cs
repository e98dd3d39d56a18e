/*
 * Manages the life of projects: creating, opening, importing, saving, closing, duplicating,
 * deleting, renaming and describing them, while keeping the descriptor registry and two project
 * collections in step. Each project gets its own lifetime scope from the scope factory, and its
 * Project instance is resolved from that scope. Every open path goes through ConfirmOpening, which
 * first closes all open projects. A file load holds the project in OpeningProjects while the file
 * is read as a background operation, then moves it to OpenedProjects and navigates to it. Closing
 * removes a project from OpenedProjects and disposes its scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects.Imp.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    public class ProjectService : IProjectService
    {
        public ProjectService(IProjectRegistryService projectRegistryService, IErrorRegistry errors,
            IModelCollectionFactory<Project> collectionFactory, INavigationService navigation,
            Func<ILifetimeScopeHandler> scopeFactory, IUserInteractionService userInteractionService,
            IProjectFileHandler projectFileHandler, IBackgroundThreadService backgroundThreadService,
            IStartTransactionHandler transactionHandler, IEnumerable<IProjectImportHandler> importHandlers, ILogger logger, IFormatTextService formatTextService)
        {
            _projectFileHandler = projectFileHandler;
            _userInteractionService = userInteractionService;
            _projectRegistryService = projectRegistryService;
            _errors = errors;
            _navigation = navigation;
            _scopeFactory = scopeFactory;
            _transactionHandler = transactionHandler;
            _importHandlers = importHandlers;
            _logger = logger;
            _formatTextService = formatTextService;
            // Looked up by the names registered in the module. A project being loaded stays in
            // OpeningProjects until its background load ends.
            OpenedProjects = collectionFactory.GetCollection("OpenedProjects");
            OpeningProjects = collectionFactory.GetCollection("OpeningProjects");

            _backgroundThreadService = backgroundThreadService;
        }

        public IModelCollection<Project> OpenedProjects { get; private set; }

        public IModelCollection<Project> OpeningProjects { get; private set; }

        /// <summary>
        /// Creation goes on only when ConfirmOpening succeeds. The project gets a unique default
        /// name and a descriptor without a path, so it exists only in memory until saved.
        /// </summary>
        public async void CreateNew(IDomainProjectHandler domainProjectHandler)
        {
            if (domainProjectHandler is null)
            {
                throw new ArgumentNullException(nameof(domainProjectHandler));
            }

            if (await ConfirmOpening())
            {
                _logger.Info("Creating new project");

                var descriptor = new ProjectDescriptor(GetNewName(_defaultName));
                var project = CreateInMemory(descriptor, domainProjectHandler);

                // The domain handler fills the new project before it is registered and shown.
                domainProjectHandler.CreateNew(project);

                _projectRegistryService.AddProject(descriptor);
                AddAndNavigate(project);

                _logger.Info("Finished creating new project");
            }
        }

        public async void Open(ProjectDescriptor descriptor)
        {
            // An already open project is only brought into view, with no confirmation and no
            // reload.
            var openedProject = OpenedProjects.FirstOrDefault(s => s.Descriptor == descriptor);
            if (openedProject != null)
            {
                _navigation.Navigate(openedProject);
            }
            else
            {
                if (await ConfirmOpening())
                {
                    // The registry entry for this descriptor is replaced by one built from its
                    // path when the load starts.
                    await LoadFromFile(descriptor.Path, descriptor);
                }
            }
        }

        public void Open(string filePath)
        {
            OpenByFilePath(filePath);
        }

        public async void Open()
        {
            if (await ConfirmOpening())
            {
                // A null or empty path means the user picked no file.
                var file = _userInteractionService.OpenProjectFromDisk();
                if (!string.IsNullOrEmpty(file))
                {
                    OpenByFilePath(file);
                }
            }
        }

        /// <summary>
        /// Returns null when confirmation fails, no file is picked or no handler produces a
        /// project.
        /// </summary>
        public async Task<Project> Import()
        {
            Project project = null;
            if (await ConfirmOpening())
            {
                var file = _userInteractionService.ImportProject();
                if(!string.IsNullOrEmpty(file))
                {
                    // Each handler whose CanHandle accepts the file runs in turn, and project
                    // holds the result of the last one that ran.
                    foreach(var handler in _importHandlers)
                    {
                        if(handler.CanHandle(file))
                        {
                            project = await ImportAsync(file, handler);
                            if (project != null)
                            {
                                // Counts registry names that contain the imported name as a
                                // substring. With "Plant" and "Plant_1" already listed, the count
                                // is 2 and the import becomes "Plant_2".
                                var projectsCount = _projectRegistryService.Projects.Count(s => s.Name.Contains(project.Descriptor.Name));
                                if (projectsCount > 0)
                                {
                                    project.Descriptor.Name = project.Descriptor.Name + "_" + projectsCount;
                                }
                                // Adds the project to OpenedProjects and navigates to it only when
                                // a domain handler is set, then removes it from OpeningProjects.
                                ProjectContentLoadingFinished(project);
                                _projectRegistryService.AddProject(project.Descriptor);
                            }
                        }
                    }
                }
            }
            return project;
        }

        /// <summary>
        /// Error registration is paused while the handler runs on a task from the default factory.
        /// It is resumed in finally, where the progress popup is also completed, whether the import
        /// returns or throws.
        /// </summary>
        private async Task<Project> ImportAsync(string file, IProjectImportHandler handler)
        {
            var progressReporter = _userInteractionService.CreateProgressPopup();
            handler.SetProgressReporter(progressReporter);
            _errors.IsPaused = true;
            try
            {
                return await Task.Factory.StartNew(() => handler.Handle(file));
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _errors.IsPaused = false;
                progressReporter.Complete(true);
            }
        }

        /// <summary>
        /// Returns false when no transaction can start or the Save As dialog returns null, and true
        /// after the file handler has written the file.
        /// </summary>
        public bool Save(Project project, bool saveAs)
        {
            if (project is null)
            {
                throw new ArgumentNullException(nameof(project));
            }

            if (_transactionHandler.CanStartTransaction())
            {
                string fileToSave = project.Descriptor.Path;
                // A project that was never saved has no path, so it always goes through the Save
                // As dialog, as does an explicit saveAs.
                if (fileToSave == null || saveAs)
                {
                    fileToSave = _userInteractionService.SaveProjectAs(project.Descriptor.Name);
                    if (fileToSave == null)
                    {
                        return false;
                    }
                }

                var oldDescriptor = project.Descriptor;
                // A new descriptor is built from the chosen path and the old descriptor, and the
                // registry entry for the old descriptor is replaced by it.
                project.Descriptor = new ProjectDescriptor(fileToSave, oldDescriptor);
                project.Descriptor.ContainsErrors = project.DomainProjectHandler.HasErrors;
                // The dirty flag and the error state are set on the descriptor and handler before
                // the file is written.
                project.DomainProjectHandler.IsDirty = false;
                _projectRegistryService.ReplaceProject(oldDescriptor, project.Descriptor);

                _projectFileHandler.Save(fileToSave, project.DomainProjectHandler);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the project was actually closed.
        /// </summary>
        public async Task<bool> Close(Project project)
        {
            if (project is null)
            {
                throw new ArgumentNullException(nameof(project));
            }

            var isClosed = false;
            // A clean project closes without a prompt. A dirty one stays open unless a transaction
            // can be started.
            if (project.DomainProjectHandler.IsDirty)
            {
                if (_transactionHandler.CanStartTransaction())
                {
                    var closeResult = await _userInteractionService.SaveProjectBeforeClosing(_formatTextService.CutTextIfNeeded(project.Descriptor.Name));
                    // Cancel keeps the project open, No closes it without saving, and any other
                    // answer closes it only if Save succeeds.
                    if (closeResult != PromptResult.Cancel && (closeResult == PromptResult.No || Save(project, false)))
                    {
                        CloseSilently(project);
                        isClosed = true;
                    }
                }
            }
            else
            {
                CloseSilently(project);
                isClosed = true;
            }

            return isClosed;
        }

        public async Task<bool> CloseAll()
        {
            // Iterates over a snapshot because Close removes entries from OpenedProjects. The
            // first project that stays open stops the loop, and later projects are not asked.
            foreach (var project in OpenedProjects.ToList())
            {
                if (!await Close(project))
                {
                    return false;
                }
            }

            return true;
        }

        public void Duplicate(ProjectDescriptor projectDescriptor)
        {
            if (projectDescriptor is null)
            {
                throw new ArgumentNullException(nameof(projectDescriptor));
            }

            // An open project is copied from its in-memory state, so its unsaved content is
            // written too. Otherwise the stored file is copied.
            var project = OpenedProjects.FirstOrDefault(s => s.Descriptor == projectDescriptor);
            if (project != null)
            {
                DuplicateFromMemory(project);
                return;
            }

            DuplicateFromFile(projectDescriptor);
        }

        public async void Delete(ProjectDescriptor projectDescriptor)
        {
            if (projectDescriptor is null)
            {
                throw new ArgumentNullException(nameof(projectDescriptor));
            }

            // Nothing changes unless the user answers Yes.
            if (await _userInteractionService.DeleteProjectConfirmation(_formatTextService.CutTextIfNeeded(projectDescriptor.Name)) == PromptResult.Yes)
            {
                var project = OpenedProjects.FirstOrDefault(s => s.Descriptor == projectDescriptor);
                if (project != null)
                {
                    // An open project is closed first, so its scope is disposed before its file
                    // and registry entry are removed.
                    CloseSilently(project);
                }

                if (!string.IsNullOrEmpty(projectDescriptor.Path))
                {
                    _projectFileHandler.Remove(projectDescriptor.Path);
                }

                _projectRegistryService.RemoveProject(projectDescriptor);
            }
        }

        /// <summary>
        /// Throws for a null descriptor and for a null or empty new name. Returns true when the
        /// descriptor was replaced.
        /// </summary>
        public async Task<bool> Rename(ProjectDescriptor projectDescriptor, string newProjectName, bool confirmRequired = true)
        {
            if (projectDescriptor is null)
            {
                throw new ArgumentNullException(nameof(projectDescriptor));
            }

            if (string.IsNullOrEmpty(newProjectName))
            {
                throw new ArgumentNullException(nameof(newProjectName));
            }

            var renamed = false;
            if (!confirmRequired || await _userInteractionService.RenameProjectConfirmation(_formatTextService.CutTextIfNeeded(projectDescriptor.Name), _formatTextService.CutTextIfNeeded(newProjectName)) == PromptResult.Yes)
            {
                var filePath = projectDescriptor.Path;

                string newFilePath = null;
                // A project with a file is renamed on disk first, and an empty path from
                // RenameFile leaves everything unchanged.
                var success = !string.IsNullOrEmpty(filePath);
                if (success)
                {
                    newFilePath = _projectFileHandler.RenameFile(filePath, newProjectName);
                    success = !string.IsNullOrEmpty(newFilePath);
                }

                if (success || string.IsNullOrEmpty(filePath))
                {
                    renamed = true;
                    // Without a file, the descriptor takes the new name directly. With a file, it
                    // is built from the new path.
                    var newDescriptor = string.IsNullOrEmpty(newFilePath) ? new ProjectDescriptor(newProjectName, projectDescriptor.Details, projectDescriptor) : new ProjectDescriptor(newFilePath, projectDescriptor);
                    _projectRegistryService.ReplaceProject(projectDescriptor, newDescriptor);

                    var project = OpenedProjects.FirstOrDefault(s => s.Descriptor == projectDescriptor);
                    if (project != null)
                    {
                        // Removing and reinserting at the same index keeps the project's position
                        // in OpenedProjects while its descriptor is swapped.
                        var index = OpenedProjects.IndexOf(project);
                        OpenedProjects.Remove(project);
                        project.Descriptor = newDescriptor;
                        OpenedProjects.Insert(index, project);
                    }
                }
            }

            return renamed;
        }

        public void ChangeDescription(ProjectDescriptor projectDescriptor, string newDescription)
        {
            if (projectDescriptor is null)
            {
                throw new ArgumentNullException(nameof(projectDescriptor));
            }

            var descriptorToRemove = projectDescriptor;
            // Keeps the name and sets the new description. The open project, if any, is moved to
            // the new descriptor with the same remove-and-insert step as Rename.
            var newDescriptor = new ProjectDescriptor(projectDescriptor.Name, newDescription, projectDescriptor );
            _projectRegistryService.ReplaceProject(descriptorToRemove, newDescriptor);
            var project = OpenedProjects.FirstOrDefault(s => s.Descriptor == projectDescriptor);
            if (project != null)
            {
                var index = OpenedProjects.IndexOf(project);
                OpenedProjects.Remove(project);
                project.Descriptor = newDescriptor;
                OpenedProjects.Insert(index, project);
            }
        }

        public void SetProjectContentLoadingDelay(int delay)
        {
            _projectContentLoadingDelay = delay;
        }

        /// <summary>
        /// Returns true when no other confirmation is in progress, fewer than one project is
        /// loading and every open project was closed. A call that arrives while another is running
        /// gets false at once.
        /// </summary>
        private async Task<bool> ConfirmOpening()
        {
            bool isOpeningConfirmationConfirmed = true;
            bool isCanceled = false;

            // The flag is tested and set under the lock so overlapping calls cannot both pass. It
            // is cleared in finally even if closing throws.
            lock (_openingSync)
            {
                if (_isProjectOpeningConfirmationStarted)
                {
                    isOpeningConfirmationConfirmed = false;
                }

                _isProjectOpeningConfirmationStarted = true;
            }

            if (isOpeningConfirmationConfirmed)
            {
                try
                {
                    var result = CanOpenProject();
                    if (result)
                    {
                        result = await CloseAll();
                    }

                    if (result)
                    {
                        isCanceled = true;
                    }
                }
                finally
                {
                    lock (_openingSync)
                    {
                        _isProjectOpeningConfirmationStarted = false;
                    }
                }
            }

            return isCanceled;
        }

        private async void OpenByFilePath(string file)
        {
            // Paths are matched case-insensitively against the registry. A known file is opened
            // through its descriptor, so an already open project is only navigated to.
            var descriptor = _projectRegistryService.Projects.FirstOrDefault(s => EqualPath(s.Path, file));
            if (descriptor != null)
            {
                Open(descriptor);
            }
            else
            {
                if (await ConfirmOpening())
                {
                    await LoadFromFile(file, null);
                }
            }
        }

        private bool EqualPath(string path1, string path2)
        {
            return string.Compare(path1, path2, StringComparison.OrdinalIgnoreCase) == 0;
        }

        private async Task LoadFromFile(string path, ProjectDescriptor descriptor)
        {
            // A missing file is not treated as an error here: the FileNotFoundException is caught
            // and the load is still queued below.
            try
            {
                var attribute = System.IO.File.GetAttributes(path);
                // A read-only file is offered for clearing and Cancel stops the open. The XOR then
                // removes just the read-only bit, because that bit is known to be set.
                if ((attribute & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    if (await _userInteractionService.DeleteReanonlyAttributeConfirmation(System.IO.Path.GetFileNameWithoutExtension(path)) == PromptResult.Cancel)
                    {
                        return;
                    }

                    System.IO.File.SetAttributes(path, attribute ^ System.IO.FileAttributes.ReadOnly);
                }
            }
            catch (System.IO.FileNotFoundException)
            {
            }

            // The incoming descriptor is null when the path is not in the registry. The new
            // descriptor is built from the path together with that value.
            var ownDescriptor = new ProjectDescriptor(path, descriptor);
            _projectRegistryService.ReplaceProject(descriptor, ownDescriptor);
            var project = CreateInMemory(ownDescriptor, null);
            // The project stays in OpeningProjects until a completion callback removes it. While
            // it is there, CanOpenProject blocks further opens.
            OpeningProjects.Add(project);

            // The callbacks are the file read, then either the completion that shows the project
            // or the failure that drops it and disposes its scope.
            _backgroundThreadService.EnqueueOperation(new BackgroundTask(t => LoadProjectContent(project, path),
                                                                         t => ProjectContentLoadingFinished(project),
                                                                         t => ProjectContentFailed(project)));
        }

        private void LoadProjectContent(Project project, string path)
        {
            _logger.Info("Project started loading");
            // A null result leaves DomainProjectHandler unset, and the completion step then skips
            // showing the project.
            var domainProject = _projectFileHandler.Load(path);
            if (domainProject != null)
            {
                project.DomainProjectHandler = domainProject;
                domainProject.InitLoaded(project);
            }
        }

        private void ProjectContentLoadingFinished(Project project)
        {
            if (project.DomainProjectHandler != null)
            {
                AddAndNavigate(project);
            }

            OpeningProjects.Remove(project);
            _logger.Info("Project finished loading");
        }

        private void ProjectContentFailed(Project project)
        {
            OpeningProjects.Remove(project);
            project.LifetimeScopeHandler.Dispose();
            _logger.Info("Project loading failed");
        }

        private void CloseSilently(Project project)
        {
            // A project with no path exists only in memory, so its registry entry is removed along
            // with it.
            if (project.Descriptor.Path is null)
            {
                _projectRegistryService.RemoveProject(project.Descriptor);
            }

            OpenedProjects.Remove(project);
            // Navigates to the service itself, away from the closed project, before the project's
            // scope is disposed.
            _navigation.Navigate(this);
            project.LifetimeScopeHandler.Dispose();
        }

        /// <summary>
        /// Null is passed as the handler for file loads, where LoadProjectContent sets it later.
        /// </summary>
        private Project CreateInMemory(ProjectDescriptor descriptor, IDomainProjectHandler domainProjectHandler)
        {
            ILifetimeScopeHandler scope = _scopeFactory();
            // Project is registered per lifetime scope in the module, so each new scope yields a
            // new Project.
            var project = scope.Resolve<Project>();
            project.LifetimeScopeHandler = scope;
            project.Descriptor = descriptor;
            project.DomainProjectHandler = domainProjectHandler;
            return project;
        }

        /// <summary>
        /// Appends the smallest counter from 1 that makes the name unique. With "Project" and
        /// "Project1" taken, the result is "Project2". Names are compared exactly, including case.
        /// </summary>
        private string GetNewName(string baseName)
        {
            var newName = baseName;
            if (NameExists(newName))
            {
                var counter = 1;
                while (NameExists(newName + counter))
                {
                    counter++;
                }

                newName += counter;
            }

            return newName;
        }

        private bool NameExists(string name)
        {
            return _projectRegistryService.Projects.FirstOrDefault(s => s.Name == name) != null;
        }

        private void AddAndNavigate(Project project)
        {
            OpenedProjects.Add(project);
            _navigation.Navigate(project);
        }

        private void DuplicateFromMemory(Project project)
        {
            // The copy is saved with saveAs set, so the user always chooses a path. It is then
            // closed at once, which disposes its new scope, and it is never added to
            // OpenedProjects.
            var projectCopy = DuplicateProject(project);
            Save(projectCopy, true);
            CloseSilently(projectCopy);
        }

        /// <summary>
        /// Unlike CreateInMemory, the copy is built with new rather than resolved from its scope,
        /// and it takes the original's DomainProjectHandler.
        /// </summary>
        private Project DuplicateProject(Project oldProject)
        {
            var newName = GetNewName(oldProject.Descriptor.Name);

            ILifetimeScopeHandler scope = _scopeFactory();

            return new Project
            {
                Descriptor = new ProjectDescriptor(newName),
                LifetimeScopeHandler = scope,
                DomainProjectHandler = oldProject.DomainProjectHandler
            };
        }

        private void DuplicateFromFile(ProjectDescriptor projectDescriptor)
        {
            // The generated name only seeds the Save As dialog. The registered descriptor is built
            // from the chosen path and the source descriptor, and it is added only when the file
            // copy reports success.
            var newDescriptor = new ProjectDescriptor(GetNewName(projectDescriptor.Name), projectDescriptor);
            var filePath = _userInteractionService.SaveProjectAs(newDescriptor.Name);

            if (!string.IsNullOrEmpty(filePath) &&
                _projectFileHandler.Duplicate(projectDescriptor.Path, filePath))
            {
                _projectRegistryService.AddProject(new ProjectDescriptor(filePath, projectDescriptor));
            }
        }

        /// <summary>
        /// With a limit of 1, any project still loading in the background blocks a new open.
        /// </summary>
        private bool IsMaxCountOfOpeningProjectsReached()
        {
            return OpeningProjects.Count >= _maxCountOfOpeningProjects;
        }

        private bool CanOpenProject()
        {
            return !IsMaxCountOfOpeningProjectsReached();
        }

        private const int _maxCountOfOpeningProjects = 1;

        private IProjectRegistryService _projectRegistryService;
        private IUserInteractionService _userInteractionService;
        private IProjectFileHandler _projectFileHandler;
        private IErrorRegistry _errors;
        private INavigationService _navigation;
        private Func<ILifetimeScopeHandler> _scopeFactory;
        private IBackgroundThreadService _backgroundThreadService;
        private IStartTransactionHandler _transactionHandler;
        private readonly IFormatTextService _formatTextService;
        private readonly IEnumerable<IProjectImportHandler> _importHandlers;
        private readonly ILogger _logger;
        /// <summary>
        /// Set while a ConfirmOpening call is running, and read and written only under
        /// _openingSync.
        /// </summary>
        private bool _isProjectOpeningConfirmationStarted;

        private readonly string _defaultName = Resources.DefaultProjectName;
        private int _projectContentLoadingDelay = 500;
        
        private object _openingSync = new object();
    }
}
