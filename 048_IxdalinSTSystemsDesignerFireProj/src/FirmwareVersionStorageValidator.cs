/*
 * Sets the FPA firmware-version property on the system node for project files at or below version
 * 4.2. ValidateStorage checks the file version and hands the nodes to the base class.
 * AddFirmwareVersionFpa then takes the first node as the system, finds its connected panels, and
 * writes the legacy or latest FPA version into a copy of its property bag before storing it back.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class FirmwareVersionStorageValidator : FirmwareVersionStorageValidatorBase, IStorageValidator
{
    private const string VersionUntilNeedsValidation = "4.2";

    public FirmwareVersionStorageValidator(IProjectFileHandler projectFileHandler, IModelHelper modelHelper)
        : base(projectFileHandler, modelHelper)
    {
    }

    public Storage ValidateStorage(Storage storage, IRuntimeContext context)
    {
        ArgumentChecker.ThrowIfNullFast(storage);
        ArgumentChecker.ThrowIfNullFast(context);
        if (ProjectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
        {
            SaveNodesInStorageAsList(storage.Nodes.ToList());
            AddFirmwareVersionFpa(storage);
        }

        return storage;
    }

    private void AddFirmwareVersionFpa(Storage storage)
    {
        // First throws on an empty node list.
        var system = storage.Nodes.First();
        var properties = system.PropertyBagStorage.Properties.ToList();
        var panels = storage.Nodes.Where(n1 => n1.Connections.Any(con => con.InterfaceId == PanelToSystemId) && n1 != system).ToList();
        // The legacy value is chosen when the base-class panel check reports FPA elements;
        // otherwise the latest value is used.
        SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionFpa,
                           SystemHasLegacyProducts(panels) ? FireModelDefinitions.FirmwareVersionFpaLegacy
                                       : FireModelDefinitions.FirmwareVersionFpaLatest);
        system.PropertyBagStorage.Properties = properties.ToArray();
    }

    private bool SystemHasLegacyProducts(List<NodeStorage> panels)
    {
        CheckPanelsKeypads(panels);
        return SystemHasFpaElements;
    }
}
