/*
 * Base for icon shapes: an optional transform, plus foreground and stroke stored as strings.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public abstract class IconPart
    {
        public Transform Transform { get; set; }

        public string Foreground { get; set; }

        public string Stroke { get; set; }
    }
}
