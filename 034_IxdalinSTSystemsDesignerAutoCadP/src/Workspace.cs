using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents an Autocad Workspace that contain all projects opened at the session
    /// </summary>
    public class Workspace
    {
        public Workspace()
        {
            // Keys compare case-sensitively with the default comparer, so two ids differing only
            // in case are stored as different projects.
            Projects = new Dictionary<string, ProjectModel>();
        }

        /// <summary>
        /// Gets the projects that the Workspace had opened.
        /// <br />The key is the Unique ProjectModel Id
        /// </summary>
        public virtual IDictionary<string, ProjectModel> Projects { get; }

        /// <summary>
        /// Gets the ProjectModel from the Workspace.
        /// </summary>
        /// <exception cref="KeyNotFoundException">When not found</exception>
        /// <param name="key">The Unique ProjectModel Id</param>
        public virtual ProjectModel this[string key]
        {
            // Unlike Projects[key] returning through TryGetValue, this throws with the missing key
            // in the message, so callers should check Projects.ContainsKey first when absence is
            // expected.
            get
            {
                if (!this.Projects.TryGetValue(key, out var project))
                {
                    throw new KeyNotFoundException($"Project {key} not found");
                }

                return project;
            }
        }
    }
}
