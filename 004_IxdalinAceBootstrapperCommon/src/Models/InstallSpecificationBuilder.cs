/*
 * Accumulates core package ids, prerequisite maps, conditions and the core skippable flag through
 * chained calls, each returning the same builder, and validates the combination when
 * AsInstallSpecification builds the specification. Each With call checks its own arguments, while
 * uniqueness across calls is checked only when building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class InstallSpecificationBuilder
    {
        /// <summary>
        /// New instance of <see cref="InstallSpecificationBuilder"/>
        /// </summary>
        public InstallSpecificationBuilder()
        {
        }

        /// <summary>
        /// Ids are appended one by one, so when an empty id throws, the ids before it stay in the
        /// list; duplicates are detected only when building.
        /// </summary>
        public InstallSpecificationBuilder WithCorePackageIds(IEnumerable<string> packageIds)
        {
            foreach (var packageId in packageIds)
            {
                if (string.IsNullOrEmpty(packageId))
                {
                    throw new ArgumentException("Package ids contains empty id");
                }

                _corePackageIds.Add(packageId);
            }

            return this;
        }

        /// <summary>
        /// The two skippable setters overwrite each other, so the last call wins; without either
        /// call the flag is false.
        /// </summary>
        public InstallSpecificationBuilder WithSkippableCorePackages()
        {
            _corePackagesSkippable = true;
            return this;
        }

        public InstallSpecificationBuilder WithUnskippableCorePackages()
        {
            _corePackagesSkippable = false;
            return this;
        }

        /// <summary>
        /// Both an empty and a null prerequisite id throw ArgumentNullException.
        /// </summary>
        public InstallSpecificationBuilder WithMandatoryPrerequisites(string prerequisiteId, IList<string> dependentIds)
        {
            if (string.IsNullOrEmpty(prerequisiteId))
            {
                throw new ArgumentNullException(nameof(prerequisiteId));
            }

            if (dependentIds == null)
            {
                throw new ArgumentNullException(nameof(dependentIds));
            }

            if (dependentIds.Any(string.IsNullOrEmpty))
            {
                throw new ArgumentException("Package ids contains empty id");
            }

            // A prerequisite listing itself as its own dependent is rejected.
            if (dependentIds.Contains(prerequisiteId))
            {
                throw new ArgumentException("Prerequisite cannot be part of dependents");
            }

            // The dependent ids are copied into a new list, so later changes to the caller's list
            // do not reach the specification; registering the same prerequisite twice throws from
            // Dictionary.Add.
            _mandatoryPrerequisites.Add(prerequisiteId, dependentIds.ToList());
            return this;
        }

        public InstallSpecificationBuilder WithOptionalPrerequisites(string prerequisiteId, IList<string> dependentIds)
        {
            if (string.IsNullOrEmpty(prerequisiteId))
            {
                throw new ArgumentNullException(nameof(prerequisiteId));
            }

            if (dependentIds == null)
            {
                throw new ArgumentNullException(nameof(dependentIds));
            }

            if (dependentIds.Any(string.IsNullOrEmpty))
            {
                throw new ArgumentException("Package ids contains empty id");
            }

            if (dependentIds.Contains(prerequisiteId))
            {
                throw new ArgumentException("Prerequisite cannot be part of dependents");
            }

            // The same rules as for mandatory prerequisites apply, including the exception from
            // Dictionary.Add on a repeated prerequisite id.
            _optionalPrerequisites.Add(prerequisiteId, dependentIds.ToList());
            return this;
        }

        public InstallSpecificationBuilder WithCondition(string conditionName, string errorMessage)
        {
            if (string.IsNullOrEmpty(conditionName))
            {
                throw new ArgumentNullException(nameof(conditionName));
            }

            if (string.IsNullOrEmpty(errorMessage))
            {
                throw new ArgumentNullException(nameof(errorMessage));
            }

            // A repeated condition name throws from Dictionary.Add.
            _requiredConditions.Add(conditionName, errorMessage);
            return this;
        }

        public InstallSpecification AsInstallSpecification()
        {
            // For example adding core ids A, B, A makes three entries but two distinct ones, so
            // building throws.
            if (_corePackageIds.Distinct().Count() != _corePackageIds.Count)
            {
                throw new InvalidOperationException("Core packages are not unique");
            }

            // Each dictionary's keys are already unique, so this catches an id used in more than
            // one role, such as A as both a core package and an optional prerequisite.
            var packageIds = _corePackageIds.Concat(_mandatoryPrerequisites.Keys).Concat(_optionalPrerequisites.Keys).ToList();
            if (packageIds.Distinct().Count() != packageIds.Count)
            {
                throw new InvalidOperationException("Packages specification contains duplicate or overlap");
            }

            // The builder's own collections are passed in without copying, so the specification
            // holds the same list and dictionaries the builder filled.
            return new InstallSpecification(_corePackageIds, _corePackagesSkippable, _mandatoryPrerequisites, _optionalPrerequisites, _requiredConditions);
        }

        #region Private Members
        private readonly List<string> _corePackageIds = new List<string>();
        private readonly Dictionary<string, IReadOnlyList<string>> _mandatoryPrerequisites = new Dictionary<string, IReadOnlyList<string>>();
        private readonly Dictionary<string, IReadOnlyList<string>> _optionalPrerequisites = new Dictionary<string, IReadOnlyList<string>>();
        private readonly Dictionary<string, string> _requiredConditions = new Dictionary<string, string>();
        private bool _corePackagesSkippable = false;
        #endregion
    }
}
