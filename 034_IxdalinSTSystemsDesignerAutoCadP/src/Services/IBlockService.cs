using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    /// <summary>Reads and writes the fire blocks of the drawings and reports document events.</summary>
    public interface IBlockService
    {
        event EventHandler<AttributesEventArgs> UpdatedDevice;
        event EventHandler<DocumentEventArgs> NewDocument;
        event EventHandler<DocumentEventArgs> SavedDocument;
        event EventHandler<DocumentEventArgs> UpdatedDocument;
        event EventHandler<DocumentEventArgs> ClosedDocument;
        event EventHandler<DocumentEventArgs> ActivatedDocument;
        event EventHandler<EventArgs> ClosedAllDocuments;
        event EventHandler<AttributesEventArgs> ModifyAttribute;
        event EventHandler<AttributesEventArgs> ResetAttribute;
        void Initialize();
        void Terminate();
        List<DeviceModel> GetExistingDevices();
        List<BlockModel> GetAllBlocksFromActiveDocument();
        /// <summary>
        /// The block's preview image (a WPF BitmapImage). Typed object so that the interface and its
        /// implementations load where WPF is missing (the plug-in's jobs run under Mono in the tests).
        /// </summary>
        object GetPreviewIconFromBlock(long objectId);
        List<DeviceModel> GetSelectedDevices();
        void SelectDevices(List<long> blockIds);
        void UpdatePropertyPanelAndLoopToAllSelectBlocks(string panelName, string loopName, List<DeviceModel> devices);
        void WriteAttibute(long id, string value);
    }
}
