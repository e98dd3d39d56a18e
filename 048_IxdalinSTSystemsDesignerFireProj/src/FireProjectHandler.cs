using System;
using System.IO;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// The fire projects' domain handler: creates the fire system of a new project and writes and
    /// reads its model as the content part of the project file. Loaded files pass the
    /// project-upgrade storage validators when their model is built in <see cref="InitLoaded"/>.
    /// </summary>
    internal class FireProjectHandler : IDomainProjectHandler
    {
        /// <summary>
        /// Format version written into new files: newer than every version the storage validators
        /// upgrade (the last is 4.10), so a saved project is not upgraded again when it is opened.
        /// </summary>
        public const string CurrentFormatVersion = "4.11";

        private const string ModelFile = ".\\Model.json";

        private static readonly string HandlerName = typeof(FireProjectHandler).Assembly.GetName().Name + ".dll";

        private readonly IStreamSerializer _serializer;

        private Storage _loadedStorage;

        private ILifetimeScopeHandler _scope;

        public FireProjectHandler(IStreamSerializer serializer)
        {
            _serializer = serializer;
        }

        public ProjectFileHeader Header => new ProjectFileHeader { FormatVersion = CurrentFormatVersion, Handler = HandlerName };

        public object ModelRepresentation => _scope?.Resolve<ModelRepresentation>();

        public object ModelOutputRepresentation => _scope?.Resolve<ModelOutputRepresentation>();

        public bool HasErrors => _scope != null && _scope.Resolve<IRuntime>().HasErrors;

        public bool IsDirty
        {
            get => _scope != null && _scope.Resolve<IUndoRedoManager>().IsDirty;
            set
            {
                if (_scope != null)
                {
                    _scope.Resolve<IUndoRedoManager>().IsDirty = value;
                }
            }
        }

        public bool CanHandle(ProjectFileHeader header)
        {
            return header != null
                && string.Equals(header.Handler, HandlerName, StringComparison.OrdinalIgnoreCase)
                && Version.TryParse(header.FormatVersion, out var version)
                && version <= new Version(CurrentFormatVersion);
        }

        public void CreateEmpty(Project project)
        {
            ArgumentChecker.ThrowIfNullFast(project);

            _scope = project.LifetimeScopeHandler;
            _loadedStorage = null;
            var context = _scope.Resolve<IRuntimeContext>();
            var panelToSystem = FireModelDefinitions.PanelToSystem;

            // The fire system is the product that hosts the panels and that nothing hosts itself.
            var system = context.Helper.AllProducts.First(p =>
                p.UpInterfaces.Any(i => i.Model.Name == panelToSystem) && !p.DownInterfaces.Any(i => i.IsTree));
            context.Runtime.InitializeRoot(new Node(system, 1, context, 1)).Dispose();
        }

        public void CreateNew(Project project)
        {
            CreateEmpty(project);
        }

        public void SaveContent(Func<string, Stream> streamAccessor)
        {
            ArgumentChecker.ThrowIfNullFast(streamAccessor);

            var context = _scope.Resolve<IRuntimeContext>();
            using (var stream = streamAccessor(ModelFile))
            {
                _scope.Resolve<IRuntimeModelSerializer>().Save(stream, context, context.Runtime.Root);
            }
        }

        public void LoadContent(Func<string, Stream> streamAccessor)
        {
            ArgumentChecker.ThrowIfNullFast(streamAccessor);

            using (var stream = streamAccessor(ModelFile))
            {
                _loadedStorage = _serializer.Deserialize<Storage>(stream);
            }
        }

        public void InitLoaded(Project project)
        {
            ArgumentChecker.ThrowIfNullFast(project);

            _scope = project.LifetimeScopeHandler;
            var context = _scope.Resolve<IRuntimeContext>();
            var root = _scope.Resolve<IRuntimeModelSerializer>().Load(_loadedStorage, context);
            _loadedStorage = null;
            context.Runtime.InitializeRoot(root).Dispose();
        }
    }
}
