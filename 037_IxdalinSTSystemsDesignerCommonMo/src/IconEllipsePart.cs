/*
 * Ellipse icon part given by a center point and separate horizontal and vertical radii.
 */
using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class IconEllipsePart : IconPart
    {
        public Point Center { get; set; }

        public double RadiusX { get; set; }

        public double RadiusY { get; set; }
    }
}
