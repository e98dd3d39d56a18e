/*
 * Runs every registered checker rule and concatenates their messages in rule order. The result is
 * lazy, so rules run only when it is enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class PimChecker : IPimChecker
    {
        private IEnumerable<IPimCheckerRule> _rules;

        public PimChecker(IEnumerable<IPimCheckerRule> rules)
        {
            _rules = rules;
        }

        public IEnumerable<string> CheckRules()
        {
           return _rules.SelectMany(r => r.Check());
        }
    }
}
