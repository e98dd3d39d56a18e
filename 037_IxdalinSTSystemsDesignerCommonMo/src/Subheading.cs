/*
 * Marker item; FormattedText takes the first instance out as its subheading.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class Subheading : FormattedTextItem
    {
    }
}
