namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Main content of the networking view (<see cref="NetworkingRepresentation"/>).
    /// </summary>
    internal partial class NetworkingRepresentationContent
    {
        public NetworkingRepresentationContent()
        {
            InitializeComponent();
        }

        public NetworkingService Service { get; set; }
    }
}
