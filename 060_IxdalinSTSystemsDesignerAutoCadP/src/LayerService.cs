using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Interface;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    /// <summary>
    /// Provides the layer name used for the fire project.
    /// </summary>
    public class LayerService : ILayerService
    {
        /// <summary>
        /// Layer name used as is; drawings that already carry this layer depend on the exact text,
        /// so changing it leaves them on a layer the add-in no longer uses.
        /// </summary>
        private const string ssdFireProject = "SSD Fire Project";

        /// <inheritdoc />
        public string SsdFireProject
        {
            get { return ssdFireProject; }
        }
    }
}
