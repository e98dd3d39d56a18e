/*
 * Answers firmware questions about a node by reading the FPA or Avenar firmware version string
 * from its property bag. Each method compares that string with one fixed constant using ordinal
 * equality, so any other value, including one that differs only in letter case, yields false.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public static class FirmwareHelper
    {
        /// <summary>
        /// FirmwareChangesHandler uses this to decide whether the legacy FPA warning applies.
        /// </summary>
        public static bool IsSystemLegacyForFpaPanels(Node system)
        {
            return system.PropertyBag.GetProperty<string>(FireModelDefinitions.FirmwareVersionFpa) == FireModelDefinitions.FirmwareVersionFpaLegacy;
        }

        public static bool IsSystemLatestForFpaPanels(Node system)
        {
            return system.PropertyBag.GetProperty<string>(FireModelDefinitions.FirmwareVersionFpa) == FireModelDefinitions.FirmwareVersionFpaLatest;
        }

        public static bool IsSystemLatestForAvenarPanels(Node system)
        {
            return system.PropertyBag.GetProperty<string>(FireModelDefinitions.FirmwareVersionAvenar) == FireModelDefinitions.FirmwareVersionAvenarLatestVersion;
        }

        public static bool IsSystemCompatibleForAvenarPanels(Node system)
        {
            return system.PropertyBag.GetProperty<string>(FireModelDefinitions.FirmwareVersionAvenar) == FireModelDefinitions.FirmwareVersionAvenarCompatibleVersion;
        }
    }
}
