using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Side content of the networking view (<see cref="NetworkingRepresentation"/>).
    /// </summary>
    internal partial class NetworkingRepresentationSelector
    {
        public NetworkingRepresentationSelector()
        {
            InitializeComponent();
        }

        public ISelector Selector { get; set; }

        public NetworkingService Service { get; set; }
    }
}
