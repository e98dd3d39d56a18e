/*
 * Icon drawing data: overall width and height plus an untyped list of parts filled in place.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class NodeIconData
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public List<object> Parts { get; } = new ();
    }
}
