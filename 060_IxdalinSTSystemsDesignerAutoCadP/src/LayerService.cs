using Autodesk.AutoCAD.DatabaseServices;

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

        private readonly IAutoCadService _autoCadService;

        public LayerService(IAutoCadService autoCadService) => _autoCadService = autoCadService;

        /// <inheritdoc />
        public string SsdFireProject
        {
            get { return ssdFireProject; }
        }

        /// <summary>
        /// True when the active drawing has a layer of this name.
        /// </summary>
        public bool LayerExists(string name)
        {
            using (var transaction = _autoCadService.Database.TransactionManager.StartTransaction())
            {
                var layerTable = (LayerTable)transaction.GetObject(_autoCadService.Database.LayerTableId, OpenMode.ForRead);
                return layerTable.Has(name);
            }
        }

        /// <summary>
        /// Adds a layer of this name to the active drawing.
        /// </summary>
        public void CreateLayer(string name)
        {
            using (var transaction = _autoCadService.Database.TransactionManager.StartTransaction())
            {
                var layerTable = (LayerTable)transaction.GetObject(_autoCadService.Database.LayerTableId, OpenMode.ForWrite);
                var layer = new LayerTableRecord { Name = name };
                layerTable.Add(layer);
                transaction.AddNewlyCreatedDBObject(layer, true);
                transaction.Commit();
            }
        }
    }
}
