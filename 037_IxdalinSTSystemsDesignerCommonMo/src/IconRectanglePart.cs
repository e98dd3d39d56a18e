/*
 * Rectangle icon part described by an X, Y position and a width and height, all doubles.
 */
using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class IconRectanglePart : IconPart
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }
    }
}
