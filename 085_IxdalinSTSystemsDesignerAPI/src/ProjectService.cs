using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using System.ComponentModel;
using Autofac;

namespace Ixdalin.ST.SystemsDesigner.API
{
    /// <summary>
    /// Only the fire-detection project type is supported; any other value is rejected before any
    /// file is touched.
    /// </summary>
    public class ProjectService : ServiceBase, IProjectService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        ///  <example>
        /// <code>
        /// ProjectService projectService = new ProjectService ();
        /// Project projectObjToLoad= projectService.LoadProject(projectType, filepath);
        /// </code>
        /// </example>
        public ProjectService() : base()
        {
        }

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
        public void SaveProject(ProjectType projectType, string filePath, Project project)
        {
            // The writer is resolved per call from this instance's container rather than held as a
            // field.
            if (projectType == ProjectType.FireDetection)
            {
                IIFCWriter writer = Container.Resolve<IIFCWriter>();
                writer.SaveProject(filePath, project);
            }
            else
            {
                // Reports the rejected enum value and its type so callers can tell an unsupported
                // type from an I/O failure.
                throw new InvalidEnumArgumentException(
                    nameof(ProjectType), (int)projectType, projectType.GetType());
            }
        }

       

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
        public Project LoadProject(ProjectType projectType, string filePath)
        {
            // This initial Project is never returned: the fire-detection branch replaces it and
            // every other branch throws.
            Project project = new Project();

            if (projectType == ProjectType.FireDetection)
            {
                IIFCReader reader = Container.Resolve<IIFCReader>();
                project = reader.LoadProject(filePath);
            }
            else
            {
                throw new InvalidEnumArgumentException(
                    nameof(ProjectType), (int)projectType, projectType.GetType());
            }
            // The returned object is whatever the reader produced for the file.
            return project;
        }
    }
}
