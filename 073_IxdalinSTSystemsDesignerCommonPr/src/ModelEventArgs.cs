using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Represent the result of a prompt.
    /// </summary>
    public enum PromptResult
    {
        /// <summary>
        /// The prompt gave a yes as result.
        /// </summary>
        Yes,

        /// <summary>
        /// The prompt gave a no as result.
        /// </summary>
        No,

        /// <summary>
        /// The prompt gave a cancel result.
        /// </summary>
        Cancel,
    }

    /// <summary>
    /// Metadata about a <see cref="Project"/>.
    /// </summary>
    /// <remarks>
    /// E.g. on this description can be based the UI drawing of the Pin in the Project Launcher tab
    /// </remarks>
    [Flags]
    public enum ProjectMetadataChanges
    {
        /// <summary>
        /// No changes for <see cref="Project"/>.
        /// </summary>
        None = 0,

        /// <summary>
        /// The name of a <see cref="Project"/> has changed.
        /// </summary>
        Name = 1,

        /// <summary>
        /// The description of a <see cref="Project"/> has changed.
        /// </summary>
        Description = 2,
    }
}
