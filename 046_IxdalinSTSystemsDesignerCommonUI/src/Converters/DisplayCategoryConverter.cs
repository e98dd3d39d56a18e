/*
 * Supplies a Node's category name in the requested language through the runtime context's product
 * name handler; the base converter calls it only when the bound value is a Node.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// A converter for product name property.
    /// </summary>
    public class DisplayCategoryConverter : BaseDisplayNameConverter
    {
        protected override object GetNodeInfo(Node node, string language)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            return node.RuntimeContext.ProductNameHander.GetCategoryName(node, language);
        }
    }
}
