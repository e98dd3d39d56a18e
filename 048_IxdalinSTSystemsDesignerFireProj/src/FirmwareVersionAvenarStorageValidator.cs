/*
 * Upgrades the firmware-version properties on the first node of a loaded project storage, which is
 * treated as the system, according to which panel families are connected to it. ValidateStorage
 * gates the work on the file version reported by the project file handler.
 * AddFirmwareVersionAvenar then copies the system's property bag into a list, classifies the
 * connected panels through the base class, and passes the list to one of three branch methods:
 * Avenar-only, FPA-only or mixed. Each branch rewrites Avenar and FPA version values with
 * SetFirmwareVersion and appends info, conversion or error entries to the system node's Errors;
 * the list is then written back as the property array.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class FirmwareVersionAvenarStorageValidator : FirmwareVersionStorageValidatorBase, IStorageValidator
{
    public FirmwareVersionAvenarStorageValidator(IProjectFileHandler projectFileHandler, IModelHelper modelHelper)
        : base(projectFileHandler, modelHelper)
    {
    }

    public Storage ValidateStorage(Storage storage, IRuntimeContext context)
    {
        ArgumentChecker.ThrowIfNullFast(storage);
        ArgumentChecker.ThrowIfNullFast(context);
        // Only the out value decides here: the boolean result is discarded, and the conversion
        // runs whenever the handler yields a non-null file version.
        ProjectFileHandler.IsFileOlderOrEqualThanVersion("0.0", out var fileVersion);
        if (fileVersion != null)
        {
            SaveNodesInStorageAsList(storage.Nodes.ToList());
            AddFirmwareVersionAvenar(storage);
        }

        return storage;
    }

    private void AddFirmwareVersionAvenar(Storage storage)
    {
        // The first node is taken as the system; First throws if the storage has no nodes.
        var system = storage.Nodes.First();
        var properties = system.PropertyBagStorage.Properties.ToList();
        // Panels are the other nodes with a connection on the panel-to-system interface; the
        // system node is excluded even if it has such a connection.
        var panels = storage.Nodes.Where(n1 => n1.Connections.Any(con => con.InterfaceId == PanelToSystemId) && n1 != system).ToList();
        // The three panel-type predicates below read the base-class flags SystemHasAvenarElements
        // and SystemHasFpaElements, so this call over the panel list must come first.
        CheckPanelsKeypads(panels);

        // If neither flag is set, no branch matches and the properties are written back unchanged.
        if (SystemHasOnlyAvenarPanels())
        {
            ApplyActionForAvenarPanels(system, properties);
        }
        else if (SystemHasOnlyFpaPanels())
        {
            ApplyActionForFpaPanels(system, properties);
        }
        else if (SystemHasMixedPanels())
        {
            ApplyActionForMixPanels(system, properties);
        }

        // The branch methods only change the list copy, so it must be stored back as the array for
        // their edits to take effect.
        system.PropertyBagStorage.Properties = properties.ToArray();
    }

    /// <summary>
    /// For retro compatibility,
    /// in a system with mixed panels a legacy FPA version is kept
    /// </summary>
    private void ApplyActionForMixPanels(NodeStorage system, List<PropertyBagStorageProperty> properties)
    {
        // The FPA version stays legacy if it already was; any other stored value, or none, becomes
        // latest.
        if (properties.Any(p => p.PropertyId == FireModelDefinitions.FirmwareVersionFpa &&
                                p.Value.ToString() == FireModelDefinitions.FirmwareVersionFpaLegacy))
        {
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionFpa, FireModelDefinitions.FirmwareVersionFpaLegacy);
        }
        else
        {
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionFpa, FireModelDefinitions.FirmwareVersionFpaLatest);
        }

        var newPanels = ProjectFileHandler.IsFileOlderOrEqualThanVersion("4.7", out _);
        var panelHasAvenarVersion = properties.Any(p => p.PropertyId == FireModelDefinitions.FirmwareVersionAvenar &&
                                                        p.Value.ToString() == FireModelDefinitions.FirmwareVersionAvenarCompatibleVersion);
        // Files at or below version 4.7 get the compatible Avenar version without a message. Newer
        // files get it only when the stored value differs or is missing, and then with an info
        // message naming that version.
        if (newPanels)
        {
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionAvenar,
                                           FireModelDefinitions.FirmwareVersionAvenarCompatibleVersion);
        }
        else if (!panelHasAvenarVersion)
        {
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionAvenar,
                                           FireModelDefinitions.FirmwareVersionAvenarCompatibleVersion);
            var message = string.Format(Resources.FirmwareVersionAvenarUpdateInfoMessage,
                                        Resources.FirmwareVersionAvenarCompatibleVersion);
            AddInfoMessageToNode(system, message);
        }

        // A maintenance entry is added in every mixed case, whichever branches ran above.
        ShowMaintenanceErrorMessage(system);
    }

    private void ApplyActionForFpaPanels(NodeStorage system, List<PropertyBagStorageProperty> properties)
    {
        // A legacy FPA version is preserved but flagged with an error entry; otherwise FPA is
        // raised to latest with a maintenance entry. In both cases Avenar is set to its latest
        // version.
        if (properties.Any(p => p.PropertyId == FireModelDefinitions.FirmwareVersionFpa &&
                                p.Value.ToString() == FireModelDefinitions.FirmwareVersionFpaLegacy))
        {
            ShowErrorFirmwareLegacyVersion(system);
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionAvenar, FireModelDefinitions.FirmwareVersionAvenarLatestVersion);
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionFpa, FireModelDefinitions.FirmwareVersionFpaLegacy);
        }
        else
        {
            ShowMaintenanceErrorMessage(system);
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionAvenar, FireModelDefinitions.FirmwareVersionAvenarLatestVersion);
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionFpa, FireModelDefinitions.FirmwareVersionFpaLatest);
        }
    }

    private void ApplyActionForAvenarPanels(NodeStorage system, List<PropertyBagStorageProperty> properties)
    {
        var panelHasAvenarLatestVersion = properties.Any(p => p.PropertyId == FireModelDefinitions.FirmwareVersionAvenar &&
                                                               p.Value.ToString() == FireModelDefinitions.FirmwareVersionAvenarCompatibleVersion);
        var isFileOlderOrEqualThanVersion4_7 = ProjectFileHandler.IsFileOlderOrEqualThanVersion("4.7", out _);
        // Avenar is raised to latest only when it currently holds the compatible version or the
        // file is at most 4.7. Any other stored value is left untouched and no message is added.
        if (panelHasAvenarLatestVersion || isFileOlderOrEqualThanVersion4_7)
        {
            SetFirmwareVersion(properties, FireModelDefinitions.FirmwareVersionAvenar,
                                           FireModelDefinitions.FirmwareVersionAvenarLatestVersion);
            var message = string.Format(Resources.FirmwareVersionAvenarUpdateInfoMessage,
                                        Resources.FirmwareVersionAvenarLatestVersion);
            AddInfoMessageToNode(system, message);
        }
    }

    private static void AddInfoMessageToNode(NodeStorage system, string message)
    {
        // The combined flags mark the entry both as an info message and as part of the compilation
        // process.
        var nodeStorageError = new NodeStorageError
        {
            ErrorType = ErrorTypes.InfoMessage | ErrorTypes.CompilationProcess,
            ErrorMessage = message
        };
        system.Errors.Add(nodeStorageError);
    }

    private static void ShowMaintenanceErrorMessage(NodeStorage system)
    {
        system.Errors.Add(new NodeStorageError
        {
            ErrorType = ErrorTypes.Conversion | ErrorTypes.CompilationProcess,
            ErrorMessage = Resources.FirmwareVersionUpdateMaintenanceTitle
        });
    }

    private static void ShowErrorFirmwareLegacyVersion(NodeStorage system)
    {
        // The warning text is built from the version label and the latest FPA version text, then
        // recorded with the Error flag.
        var legacyMessage = string.Format(Resources.FirmwareWarningMessage,
                                          Resources.FirmwareVersionLabelVersion,
                                          Resources.FirmwareVersionFpaLatest);
        var nodeStorageError = new NodeStorageError
        {
            ErrorType = ErrorTypes.Error | ErrorTypes.CompilationProcess,
            ErrorMessage = legacyMessage
        };
        system.Errors.Add(nodeStorageError);
    }

    /// <summary>
    /// Mixed means both flags are set. Together with the two "only" predicates this covers every
    /// case except neither flag set.
    /// </summary>
    private bool SystemHasMixedPanels()
    {
        return SystemHasAvenarElements && SystemHasFpaElements;
    }

    private bool SystemHasOnlyFpaPanels()
    {
        return !SystemHasAvenarElements && SystemHasFpaElements;
    }

    private bool SystemHasOnlyAvenarPanels()
    {
        return SystemHasAvenarElements && !SystemHasFpaElements;
    }
}
