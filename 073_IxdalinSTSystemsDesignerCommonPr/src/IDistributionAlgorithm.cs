namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Algorithms that solve a distribution problem and are suitable to be added to a <see cref="IDistributionService"/>.
    /// </summary>
    /// <remarks>
    /// This interface is used to represent the capabilities of the corresponding extensions.
    /// </remarks>
    public interface IDistributionAlgorithm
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
