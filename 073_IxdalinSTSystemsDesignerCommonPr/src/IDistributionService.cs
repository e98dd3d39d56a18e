namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Service that distributes (i.e. assigns to physical locations) a set of devices based on the regulation according of their type.
    /// </summary>
    public interface IDistributionService
    {
        /// <summary>
        /// Uses the provided input to solve the distribution problem.
        /// </summary>
        /// <param name="input">The input with the type of devices to be distributed.</param>
        /// <returns>
        /// The distributed project.
        /// </returns>
        Project Solve(DistributionInput input);

        /// <summary>
        /// Requests for the current calculation (if there's one ongoing) to stop.
        /// The implementation might choose to stop any time or raising an exception.
        /// </summary>
        /// <remarks>
        /// Calling this method might throw an exception if the current distribution is not cancelable.
        /// </remarks>
        void Cancel();
    }
}
