/*
 * Transform of a given type with an ordered list of numeric values, filled in place.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class Transform
    {
        public TransformType Type { get; set; }

        public List<double> Values { get; } = new List<double>();
    }
}
