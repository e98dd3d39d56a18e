/*
 * A single check that yields its findings as a sequence of strings.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public interface IPimCheckerRule
    {
        IEnumerable<string> Check();
    }
}
