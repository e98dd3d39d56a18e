/*
 * Decides which planned states each bundle package may take for a launch action, picks one of
 * them, and maps a planned state to a requested state. SetBootstrapperModel must be called first
 * with a model that has packages; until then, and while the model's phase is before Plan, every
 * plan query yields Skip. GetPossiblePlanStates validates the package and the action, checks
 * prerequisite dependents, then hands off to the uninstall, install or modify/repair rules, which
 * read the InstallSpecification's core ids, skippable flag and prerequisite maps. GetDefaultPlan
 * drops excluded packages and picks one state from that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Ace.Bootstrapper.Common.Exceptions;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class DefaultInstallStrategy : IInstallStrategy
    {
        #region Fields
        /// <summary>
        /// Null until SetBootstrapperModel succeeds; every plan query checks it and falls back to
        /// Skip while it is null.
        /// </summary>
        private BootstrapperModel _model;
        #endregion

        #region Constructor
        /// <summary>
        /// New instance of <see cref="DefaultInstallStrategy"/>
        /// </summary>
        /// <param name="installSpec"></param>
        public DefaultInstallStrategy(InstallSpecification installSpec)
        {
            InstallSpec = installSpec;
            ExcludePackageIds = new List<string>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Mutable list that callers fill; only GetDefaultPlan reads it, so GetPossiblePlanStates
        /// still returns full options for an excluded package.
        /// </summary>
        public List<string> ExcludePackageIds { get; }

        public InstallSpecification InstallSpec { get; }
        #endregion Properties

        #region IInstallStrategy members
        /// <summary>
        /// Sets context for strategy to work
        /// </summary>
        /// <param name="model"></param>
        public void SetBootstrapperModel(BootstrapperModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // A model without packages is rejected here, so later lookups in _model.Packages can
            // assume a non-empty collection.
            if (model.Packages == null || !model.Packages.Any())
            {
                throw new AceBootstrapperException(AceBootstrapperErrorCode.BadPackage);
            }

            _model = model;
        }

        /// <summary>
        /// Gets <see cref="RequestState"/> for package
        /// </summary>
        /// <param name="plannedState"></param>
        /// <param name="package"></param>
        /// <returns></returns>
        public RequestState GetRequestState(PlannedState plannedState, Package package)
        {
            // Turns the chosen plan into the request made for the package; Skip becomes None and
            // Uninstall becomes Absent.
            switch (plannedState)
            {
                case PlannedState.Skip:
                    return RequestState.None;
                case PlannedState.Install:
                    return RequestState.Present;
                case PlannedState.Update:
                    // Updating a package that is already present is requested as a repair; an
                    // absent or cached one is requested as Present.
                    return package.PackageState == PackageState.Present ? RequestState.Repair : RequestState.Present;
                case PlannedState.Uninstall:
                    return RequestState.Absent;
                default:
                    // Any other planned state leaves the package's current request unchanged.
                    return package.RequestState;
            }
        }

        /// <summary>
        /// Gets the most meaningful plan for given launch action and package
        /// </summary>
        /// <param name="launchAction"></param>
        /// <param name="package"></param>
        /// <returns></returns>
        public PlannedState GetDefaultPlan(LaunchAction launchAction, Package package)
        {
            // The phase comparison relies on the enum order, so any phase declared before Plan
            // counts as too early.
            if (_model == null || _model.CurrentPhase < BootstrapperApplicationModel.Phase.Plan)
            {
                return PlannedState.Skip;
            }

            // The exclusion is logged once per call, and the package is skipped without evaluating
            // its possible states.
            if (ExcludePackageIds.Contains(package.Id))
            {
                _model.Log(LogLevel.Standard, $"{package.Id} is explicitly excluded");
                return PlannedState.Skip;
            }

            var plan = GetPossiblePlanStates(launchAction, package);
            if (!plan.Any())
            {
                _model.Log(LogLevel.Error, "GetPossiblePlanStates returned an empty plan");
                return PlannedState.Skip;
            }

            // Picks the candidate with the highest enum value, so the declaration order of
            // PlannedState decides the winner; for example Skip and Install together yield
            // whichever of the two is declared later.
            return plan.OrderBy(e => e).Last();
        }

        /// <summary>
        /// Gets the possible plans for given launch action and package
        /// </summary>
        /// <param name="launchAction"></param>
        /// <param name="package"></param>
        /// <returns></returns>
        public IReadOnlyCollection<PlannedState> GetPossiblePlanStates(LaunchAction launchAction, Package package)
        {
            if (package == null)
            {
                throw new ArgumentNullException(nameof(package));
            }

            if (_model == null || _model.CurrentPhase < BootstrapperApplicationModel.Phase.Plan)
            {
                return new[] { PlannedState.Skip };
            }

            // The package must be one of the model's own packages; an unknown package is logged
            // and skipped.
            if (_model.Packages.FirstOrDefault(e => e == package) == null)
            {
                _model.Log(LogLevel.Error, "Cannot evaluate plan, matching package not found");
                return new[] { PlannedState.Skip };
            }

            if (!IsValidLaunchAction(launchAction))
            {
                _model.Log(LogLevel.Error, "Cannot evaluate plan, invalid launch action");
                return new[] { PlannedState.Skip };
            }

            // Dependents are the packages listed under this package's id in the mandatory and
            // optional prerequisite maps.
            var dependents = GetDependentPackages(package.Id);
            if (launchAction == LaunchAction.Install && dependents.Any())
            {
                // A prerequisite is skipped on install when every package that depends on it is in
                // state Unknown or Obsolete; with no dependents this check does not apply.
                if (dependents.All(e => e.PackageState == PackageState.Unknown || e.PackageState == PackageState.Obsolete))
                {
                    _model.Log(LogLevel.Error, $"Skipping {package.Id}, all core packages cannot be installed");
                    return new[] { PlannedState.Skip };
                }
            }

            switch (launchAction)
            {
                case LaunchAction.Uninstall:
                    return GetUninstallPlanStates(package);
                case LaunchAction.Install:
                    return GetInstallPlanStates(package);
                case LaunchAction.Modify:
                case LaunchAction.Repair:
                    return GetModifyRepairPlanStates(package);
                default:
                    return new[] { PlannedState.Skip };
            }
        }

        private bool IsUpgradingBundle()
        {
            // Reports false when there is no model or no bundle, so uninstall plans then keep
            // Uninstall as an option.
            return _model?.Bundle != null && BootstrapperUtil.IsUpgrading(_model.Bundle);
        }
        #endregion IInstallStrategy members

        #region Private members
        private bool IsCorePackage(Package package)
        {
            if (string.IsNullOrEmpty(package?.Id))
            {
                return false;
            }

            // Membership is an exact match on the package id against the specification's core id
            // list.
            return InstallSpec.CorePackageIds.Contains(package.Id);
        }

        private bool CanBeSkipped(Package package)
        {
            if (string.IsNullOrEmpty(package?.Id))
            {
                return false;
            }

            // Only packages named as a key in the optional prerequisite map may be skipped.
            return InstallSpec.OptionalPrerequisites.ContainsKey(package.Id);
        }

        /// <summary>
        /// Returns the model packages whose ids appear in CorePackageIds, in the order of that
        /// list; an id with no matching package adds nothing.
        /// </summary>
        private Package[] GetCorePackages()
        {
            if (_model == null)
            {
                return Array.Empty<Package>();
            }

            var corePackages = new List<Package>();
            foreach (var corePackageId in InstallSpec.CorePackageIds)
            {
                var packages = _model.Packages.Where(e => e.Id.Equals(corePackageId));
                corePackages.AddRange(packages);
            }

            return corePackages.ToArray();
        }

        /// <summary>
        /// Collects the packages named by both prerequisite maps for this id; an id found in
        /// neither map returns an empty array.
        /// </summary>
        private Package[] GetDependentPackages(string packageId)
        {
            if (_model == null)
            {
                return Array.Empty<Package>();
            }

            var packagesIds = new List<string>();
            if (InstallSpec.MandatoryPrerequisites.ContainsKey(packageId))
            {
                packagesIds.AddRange(InstallSpec.MandatoryPrerequisites[packageId]);
            }

            if (InstallSpec.OptionalPrerequisites.ContainsKey(packageId))
            {
                packagesIds.AddRange(InstallSpec.OptionalPrerequisites[packageId]);
            }

            if (!packagesIds.Any())
            {
                return Array.Empty<Package>();
            }

            var packages = new List<Package>();
            foreach (var dependentId in packagesIds)
            {
                var dependentPackages = _model.Packages.Where(e => e.Id.Equals(dependentId));
                packages.AddRange(dependentPackages);
            }

            return packages.ToArray();
        }

        private bool IsValidLaunchAction(LaunchAction launchAction)
        {
            // Only Install, Modify, Repair and Uninstall are accepted; any other action is
            // invalid.
            if (launchAction != LaunchAction.Install
                && launchAction != LaunchAction.Modify
                && launchAction != LaunchAction.Repair
                && launchAction != LaunchAction.Uninstall)
            {
                return false;
            }

            if (_model == null)
            {
                return false;
            }

            var corePackages = GetCorePackages();
            // A model that contains none of the core packages makes every action invalid.
            if (!corePackages.Any())
            {
                return false;
            }

            // When none of the core packages is installed, only Install stays valid, because there
            // is nothing to modify, repair or remove.
            if (corePackages.All(e => !e.IsInstalled()))
            {
                if (launchAction == LaunchAction.Modify
                    || launchAction == LaunchAction.Repair
                    || launchAction == LaunchAction.Uninstall)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the uninstall options from the package's current state; Unknown and Absent
        /// packages have nothing to remove.
        /// </summary>
        private List<PlannedState> GetUninstallPlanStates(Package package)
        {
            var planStates = new List<PlannedState>();
            switch (package.PackageState)
            {
                case PackageState.Unknown:
                case PackageState.Absent:
                    planStates.Add(PlannedState.Skip);
                    break;
                case PackageState.Cached:
                case PackageState.Obsolete:
                case PackageState.Present:
                case PackageState.Superseded:
                    // Permanent packages are never offered Uninstall; a non-permanent optional
                    // prerequisite is offered Skip next to Uninstall.
                    if (!package.IsPermanent)
                    {
                        if (CanBeSkipped(package))
                        {
                            planStates.Add(PlannedState.Skip);
                        }

                        // During a bundle upgrade Uninstall is not offered, so a non-permanent
                        // package that is not an optional prerequisite gets an empty list, which
                        // GetDefaultPlan logs as an error and turns into Skip.
                        if (!IsUpgradingBundle())
                        {
                            planStates.Add(PlannedState.Uninstall);
                        }
                    }
                    else
                    {
                        planStates.Add(PlannedState.Skip);
                    }

                    break;
                default:
                    // Package states outside the listed cases throw instead of producing a plan.
                    throw new ArgumentOutOfRangeException(nameof(package.PackageState));
            }

            return planStates;
        }

        private List<PlannedState> GetModifyRepairPlanStates(Package package)
        {
            // Modify and Repair only act on core packages; for those, the install rules apply
            // unchanged.
            var isCorePackage = InstallSpec.CorePackageIds.Contains(package.Id);
            if (!isCorePackage)
            {
                return new List<PlannedState> { PlannedState.Skip };
            }

            return GetInstallPlanStates(package);
        }

        /// <summary>
        /// Builds the install options from the package state and, for absent or cached packages,
        /// from the related package's operation.
        /// </summary>
        private List<PlannedState> GetInstallPlanStates(Package package)
        {
            var planStates = new List<PlannedState>();
            switch (package.PackageState)
            {
                case PackageState.Unknown:
                case PackageState.Obsolete:
                case PackageState.Superseded:
                    planStates.Add(PlannedState.Skip);
                    break;
                case PackageState.Absent:
                case PackageState.Cached:
                    if (package.RelatedPackage == null)
                    {
                        // For example an absent core package with CorePackagesSkippable set yields
                        // Skip then Install; without the flag it yields only Install.
                        if (IsCorePackage(package) && InstallSpec.CorePackagesSkippable)
                        {
                            planStates.Add(PlannedState.Skip);
                        }

                        planStates.Add(PlannedState.Install);
                    }
                    else
                    {
                        // A related package drives the options: updates and upgrades give Update,
                        // Remove and Install give Skip plus that action, and the remaining
                        // operations give only Skip.
                        switch (package.RelatedPackage.Operation)
                        {
                            case RelatedOperation.None:
                            case RelatedOperation.Downgrade:
                                planStates.Add(PlannedState.Skip);
                                break;
                            case RelatedOperation.Repair:
                                planStates.Add(PlannedState.Skip);
                                break;
                            case RelatedOperation.MinorUpdate:
                            case RelatedOperation.MajorUpgrade:
                                planStates.Add(PlannedState.Update);
                                break;
                            case RelatedOperation.Remove:
                                planStates.Add(PlannedState.Skip);
                                planStates.Add(PlannedState.Uninstall);
                                break;
                            case RelatedOperation.Install:
                                planStates.Add(PlannedState.Skip);
                                planStates.Add(PlannedState.Install);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("operation");
                        }
                    }

                    // Optional prerequisites always get Skip as the first option, added only when
                    // the list does not already contain it.
                    if (CanBeSkipped(package) && !planStates.Contains(PlannedState.Skip))
                    {
                        planStates.Insert(0, PlannedState.Skip);
                    }

                    break;
                case PackageState.Present:
                    if (package.IsPermanent)
                    {
                        planStates.Add(PlannedState.Skip);
                    }
                    else
                    {
                        // A present, non-permanent package may be left alone or updated; a
                        // permanent one may only be skipped.
                        planStates.Add(PlannedState.Skip);
                        planStates.Add(PlannedState.Update);
                    }

                    break;
                default:
                    // Package states outside the listed cases throw instead of producing a plan.
                    throw new ArgumentOutOfRangeException(nameof(package.PackageState));
            }

            return planStates;
        }
        #endregion Private members
    }
}
