/*
 * Icon part that refers to another part through an untyped link.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class IconUsePart : IconPart
    {
        public object LinkedPart { get; set; }
    }
}
