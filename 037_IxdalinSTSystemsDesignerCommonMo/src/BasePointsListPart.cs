/*
 * Icon part base whose shape is an ordered, mutable list of points.
 */
using System.Collections.Generic;
using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public abstract class BasePointsListPart : IconPart
    {
        public List<Point> Points { get; } = new();
    }
}
