/*
 * Supplies a node's display text for the requested language as the name built from its DeviceType
 * aspect by the node's own product name handler; a null node throws.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI.Converters;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class DeviceTypeNameConverter : BaseDisplayNameConverter
    {
        /// <inheritdoc />
        protected override object GetNodeInfo(Node node, string language)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            return node.RuntimeContext.ProductNameHander.GetNameByAspects(language, node, new [] {"DeviceType"});
        }
    }
}
