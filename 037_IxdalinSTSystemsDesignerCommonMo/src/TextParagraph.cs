/*
 * Plain paragraph item, adding nothing beyond the inherited text property.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class TextParagraph : FormattedTextItem
    {
    }
}
