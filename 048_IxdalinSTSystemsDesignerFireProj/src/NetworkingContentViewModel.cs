/*
 * Exposes the runtime's root node, a fixed header key and the project name for view binding, and
 * lets callers re-raise the Root change notification after the runtime's tree has been replaced or
 * edited.
 */
using System.ComponentModel;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class NetworkingContentViewModel : INotifyPropertyChanged
    {
        private readonly IProjectMetadataService _projectMetadataService;
        private IRuntime _runtime;
        public NetworkingContentViewModel(IRuntime runtime, IProjectMetadataService projectMetadataService, DrawingLegendViewModel legend)
        {
            ArgumentChecker.ThrowIfNullFast(runtime);
            _runtime = runtime;
            _projectMetadataService = projectMetadataService;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Node Root => _runtime.Root;
        public string Header => "SystemDrawingTabCaption";
        public string ProjectName => _projectMetadataService.ProjectName;

        /// <summary>
        /// Only Root is re-announced; Header is constant and ProjectName is read from the service
        /// on every get, so neither raises any notification.
        /// </summary>
        public void Refresh()
        {
            this.Notify(PropertyChanged, nameof(Root));
        }

    }
}
