/*
 * Icon part grouping child parts in an untyped list filled in place.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class IconGeometryPart : IconPart
    {
        public List<object> Parts { get; } = new();
    }
}
