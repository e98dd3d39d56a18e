/*
 * Chooses the row header template by name: the node template for projection nodes, the group
 * template for any other non-null item, and null when there is no item.
 */
using Ixdalin.ST.SystemsDesigner.Common.UI;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    class DataProjectionRowHeaderSelector : AbstractTemplateSelectorWithCache
    {
        #region ITemplateSelector Members

        public override string? GetTemplateName(object item)
        {
            switch (item)
            {
                case null:
                    return null;
                case ProjectionNode _:
                    return "DataProjectionRowHeaderNode";
                default:
                    return "DataProjectionRowHeaderGroup";
            }
        }

        #endregion
    }
}
