/*
 * A cell's Template string paired with its Value string.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public class CellInfo
    {
        public String Template { get; set; }

        public String Value { get; set; }
    }
}
