/*
 * Contract that tries to handle a distribution system's errors and unregisters custom errors used
 * only for distribution.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal interface IDistributionErrorHandler
  {
    bool TryHandleErrors(DistributionProduct system);

    void UnregisterCustomErrorsOnlyUsedForDistribution();
  }
}
