/*
 * Holds the read-only install rules the strategy consults: the core package ids, whether core
 * packages may be skipped, the mandatory and optional prerequisite maps from a prerequisite id to
 * its dependent ids, and the required conditions mapped to error messages. The constructor is
 * internal, so code outside this assembly obtains an instance through InstallSpecificationBuilder.
 */
using System.Collections.Generic;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class InstallSpecification
    {
        #region Property Members
        public IReadOnlyList<string> CorePackageIds { get; }

        /// <summary>
        /// When true, an absent core package without a related package is also offered Skip during
        /// install planning.
        /// </summary>
        public bool CorePackagesSkippable { get; }

        public IReadOnlyDictionary<string, IReadOnlyList<string>> MandatoryPrerequisites { get; }

        public IReadOnlyDictionary<string, IReadOnlyList<string>> OptionalPrerequisites { get; }

        /// <summary>
        /// Maps each required condition name to the error message registered for it.
        /// </summary>
        public IReadOnlyDictionary<string, string> RequiredConditions { get; }
        #endregion

        #region Constructor
        internal InstallSpecification(IReadOnlyList<string> corePackageIds, bool corePackagesSkippable, IReadOnlyDictionary<string, IReadOnlyList<string>> mandatoryPrerequisites,
            IReadOnlyDictionary<string, IReadOnlyList<string>> optionalPrerequisites, IReadOnlyDictionary<string, string> requiredConditions)
        {
            CorePackageIds = corePackageIds;
            CorePackagesSkippable = corePackagesSkippable;
            MandatoryPrerequisites = mandatoryPrerequisites;
            OptionalPrerequisites = optionalPrerequisites;
            RequiredConditions = requiredConditions;
        }
        #endregion
    }
}
