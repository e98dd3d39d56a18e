/*
 * Picks a template name for a decorator view model: normally the decorator's own name, but for a
 * secondary product decorator with a converter set, that name gets a suffix that depends on how
 * many nodes the converter returns for the content.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class DecoratorTemplateSelector : AbstractTemplateSelectorWithCache
    {

        public IValueConverter? SecondaryConverter { get; set; }

        public override string? GetTemplateName(object item)
        {
            if (item is TemplateDecoratorViewModel model)
            {
                return ConvertDecorator(model);
            }
            return null;
        }

        private string ConvertDecorator(TemplateDecoratorViewModel model)
        {
            // Only the secondary product decorator is split by child count; when no converter is
            // set, its plain name is used.
            if (SecondaryConverter != null && model.DecoratorName == "SecondaryProductDecorator")
            {
                var children = (IEnumerable<Node>)SecondaryConverter.Convert(model.Content, null, null, null);
                // Zero nodes give "SecondaryProductDecorator_Empty" and one node gives
                // "SecondaryProductDecorator_Single". Two or more nodes fall through to the plain
                // name.
                if (children.Count() == 0)
                {
                    return model.DecoratorName + "_Empty";
                }
                else if (children.Count() == 1)
                {
                    return model.DecoratorName + "_Single";
                }
            }
            return model.DecoratorName;
        }
    }
}
