namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Represents the common part of the various project file formats.
    /// </summary>
    public class ProjectFileHeader
    {
        /// <summary>
        /// Gets or sets the format version.
        /// </summary>
        public string FormatVersion { get; set; } = "1.0";

        /// <summary>
        /// Gets or sets the name of the supporting assembly (including extension), this is used to load the right <see cref="IDomainProjectHandler"/>.
        /// </summary>
        public string Handler { get; set; }
    }
}
