namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Runs every registered consistency rule on the model and returns their findings; each
    /// finding is logged as well.
    /// </summary>
    public class ModelChecker : IConsistencyChecker
    {
        private readonly IEnumerable<ICheckerRule> _rules;
        private readonly ILogger _logger;

        public ModelChecker(IEnumerable<ICheckerRule> rules, ILogger logger)
        {
            _rules = rules;
            _logger = logger;
        }

        public IEnumerable<string> CheckRules()
        {
            var findings = _rules.SelectMany(rule => rule.Check()).ToList();
            findings.ForEach(finding => _logger.Warn(finding));
            return findings;
        }
    }
}
