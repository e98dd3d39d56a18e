/*
 * Picks a template name for a Node from the multiplicity of its "ModulesToRails" down interface,
 * mapping 1 to "Module1Slot" and 2 to "Module2Slots". Non-node items and nodes without that
 * interface give null.
 */
using System.Collections.Generic;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    internal class HousingModuleSelector : AbstractTemplateSelectorWithCache
    {
        public const string ModulesToRails = "ModulesToRails";

        private readonly Dictionary<int, string> _templates = new Dictionary<int, string>
        {
            { 1, "Module1Slot" },
            { 2, "Module2Slots" }
        };

        public override string GetTemplateName(object item)
        {
            if (item is Node node)
            {
                var downInterface = node.ProductInfo.DownInterfaces
                    .FirstOrDefault(i => i.Model.Name.Equals(ModulesToRails, System.StringComparison.Ordinal));
                if (downInterface == null)
                {
                    return null;
                }

                int multiplicity = downInterface.Multiplicity;
                // A multiplicity not in the map, such as 3, leaves templateName null, so null is
                // returned just as for a missing interface.
                _templates.TryGetValue(multiplicity, out string templateName);

                return templateName;
            }

            return null;
        }
    }
}
