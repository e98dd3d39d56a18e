using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A consistency check rule for the tree model.
    /// </summary>
    public interface ICheckerRule
    {
        /// <summary>
        /// Check the tree model for incons.
        /// </summary>
        /// <returns>List of Inconsistencies reported by that check.</returns>
        IEnumerable<string> Check();
    }
}
