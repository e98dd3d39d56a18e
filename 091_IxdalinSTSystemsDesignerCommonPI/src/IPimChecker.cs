/*
 * Runs a set of checks and returns the results as strings.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public interface IPimChecker
    {
        IEnumerable<string> CheckRules();
    }
}
