/*
 * Icon part whose shape is given by a path data string.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class IconPathPart : IconPart
    {
        public string Data { get; set; }
    }
}
