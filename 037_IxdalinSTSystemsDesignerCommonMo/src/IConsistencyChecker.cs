using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Runs every registered checker rule and collects their messages.
    /// </summary>
    public interface IConsistencyChecker
    {
        /// <summary>
        /// Iterate through all registered consistency checks. Each check reports all inconsistencies.
        /// </summary>
        /// <returns>List of all inconsistencies reported by the all checks.</returns>
        IEnumerable<string> CheckRules();
    }
}
