using IfcProject = Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model.Project;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Import methods that are suitable to be added to an <see cref="IProjectService"/>.
    /// </summary>
    /// <remarks>
    /// This interface is used to represent the capabilities of the corresponding extensions.
    /// </remarks>
    public interface IIfcImportMethod
    {
        /// <summary>
        /// Determines whether the IFC project provided can be handled by the implementation.
        /// </summary>
        /// <param name="ifcProject">The IFC project.</param>
        /// <returns>
        /// <c>true</c> if the file can be handled by this implementation; otherwise, <c>false</c>.
        /// </returns>
        bool CanHandle(IfcProject ifcProject);

        /// <summary>
        /// Imports the specified IFC project.
        /// </summary>
        /// <param name="ifcProject">The IFC project.</param>
        /// <returns>the imported project</returns>
        Project Import(IfcProject ifcProject);

        /// <summary>
        /// Requests for the current import operation (if there's one ongoing) to stop.
        /// The implementation might choose to stop any time or raising an exception.
        /// </summary>
        /// <remarks>
        /// Calling this method might throw an exception if the current import operation is not cancellable.
        /// </remarks>
        void Cancel();
    }
}
