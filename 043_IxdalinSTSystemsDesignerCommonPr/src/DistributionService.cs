/*
 * Hands distribution solving and cancellation to the injected algorithm, logging the algorithm's
 * concrete type before each solve. Cancel is forwarded unchanged to that same algorithm instance,
 * and the service keeps no state of its own beyond its three dependencies.
 */
using System.Diagnostics.CodeAnalysis;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    
    public class DistributionService : IDistributionService
    {
        private IDistributionAlgorithm _distributionAlgorithm;
        private readonly ILocalizationService _localizationService;
        private ILogger _logger;

        public DistributionService(
            IDistributionAlgorithm distributionAlgorithm,
            ILocalizationService localizationService,
            ILogger logger)
        {
            _distributionAlgorithm = distributionAlgorithm;
            _localizationService = localizationService;
            _logger = logger;
        }

        
        public Project Solve(DistributionInput input)
        {
            // The runtime type is logged, not the interface, so the log names the implementation
            // that produced the project.
            _logger.Info($"Solving distribution using {_distributionAlgorithm.GetType()}");
            return _distributionAlgorithm.Solve(input);
        }

        
        public void Cancel()
        {
            _distributionAlgorithm.Cancel();
        }
    }
}
