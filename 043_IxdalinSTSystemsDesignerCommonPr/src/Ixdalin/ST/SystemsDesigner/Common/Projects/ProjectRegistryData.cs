/*
 * Plain data holder pairing a version string with a list of project descriptors.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    internal class ProjectRegistryData
    {
        #region Properties

        public string Version { get; set; } = "1.0";

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<ProjectDescriptor> Projects { get; set; }

        #endregion
    }
}
