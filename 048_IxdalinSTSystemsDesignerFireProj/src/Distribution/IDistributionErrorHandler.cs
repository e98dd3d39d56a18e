namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Distribution
{
    /// <summary>
    /// Each call changes at most one product quantity.
    /// </summary>
    internal interface IDistributionErrorHandler
    {
        /// <summary>
        ///     Tries to fix errors by distribution algorithm adjustment.
        /// </summary>
        /// <param name="systemConfiguration">The system configuration.</param>
        /// <returns>true if was fixed; otherwise false</returns>
        bool TryHandleErrors(DistributionConfiguration systemConfiguration);
    }
}
