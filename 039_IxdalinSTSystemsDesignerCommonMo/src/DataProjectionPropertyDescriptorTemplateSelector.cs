/*
 * Picks a cell template by name for projection property descriptors, reading the name from the
 * descriptor definition's template definition. Any other item yields null, and resolving the name
 * is left to the base class.
 */
using Ixdalin.ST.SystemsDesigner.Common.UI;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    class DataProjectionPropertyDescriptorTemplateSelector : AbstractTemplateSelectorWithCache
    {
        #region ITemplateSelector Members

        public override string? GetTemplateName(object item)
        {
            if (item is ProjectionPropertyDescriptor descriptor)
            {
                return descriptor.Definition.Definition.TemplateDefinition.DataProjectionTemplate;
            }
            return null;
        }

        #endregion
    }
}
