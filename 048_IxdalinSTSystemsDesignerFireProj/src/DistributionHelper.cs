/*
 * Gathers shared values for distribution: an error message text, an upper limit on device
 * quantity, and one default parameter set created once during static initialization and shared by
 * every caller.
 */
using Ixdalin.ST.SystemsDesigner.Common.Projects;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public static class DistributionHelper
    {
        public const string ErrorMessageCustomHandlers = "Distribution error";

        public const int MaxDevicesQuantity = 32768;

        public static readonly DistributionInputParameters DefaultParameters = new DistributionInputParameters()
        {
            ProjectCountry = "Default",
            InstallationType = FireModelDefinitions.WallInstallationTypeValue,
            MinimumLoopLength = 1000,
            MinimumNumberLoops = 1,
            MinimumNumberPanels = 1
        };
    }
}
