using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public interface IInstallStrategy
    {
        List<string> ExcludePackageIds { get; }

        InstallSpecification InstallSpec { get; }

        void SetBootstrapperModel(BootstrapperModel model);

        RequestState GetRequestState(PlannedState plannedState, Package package);

        PlannedState GetDefaultPlan(LaunchAction launchAction, Package package);

        IReadOnlyCollection<PlannedState> GetPossiblePlanStates(LaunchAction launchAction, Package package);
    }
}
