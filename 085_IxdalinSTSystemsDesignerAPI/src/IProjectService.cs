using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.API
{
    /// <summary>
    /// Both operations accept only the fire-detection project type and throw
    /// InvalidEnumArgumentException otherwise.
    /// </summary>
    public interface IProjectService
    {
        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="projectType"> Type of the project<see cref="ProjectType"/></param>
        /// <param name="filePath">Path to save the project file</param>
        /// <param name="project">Project object to be save</param>
        /// <example>
        /// <code>
        /// ProjectService projectService = new ProjectService ();
        /// projectService.SaveProject(projectType, filepath, project)
        /// </code>
        /// </example>
        void SaveProject(ProjectType projectType, string filePath, Project project);

        /// <summary>
        /// Loads the project.
        /// </summary>
        /// <param name="projectType">Type of the project<see cref="ProjectType"/></param>
        /// <param name="filePath">Path of the project file to load</param>
        /// <returns>Loaded project</returns>
        /// <example>
        /// <code>
        /// ProjectService projectService = new ProjectService ();
        /// Project projectObj = projectService.LoadProject(projectType, filepath);
        /// </code>
        /// </example>
        Project LoadProject(ProjectType projectType, string filePath);
        
    }
}
