/*
 * Holds one named group of property defaults definitions, as built by ApplicationSettingsModel
 * from a group name and its resolved definitions.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;
    using System.Linq;

    public class ApplicationSettingsGroupModel
    {
        public ApplicationSettingsGroupModel(string name, IEnumerable<PropertyDefaultsDefinition> defaultsDefinitions)
        {
            this.GroupName = name;
            // ToList runs the incoming query once and stores the result, so later reads of Items
            // do not evaluate it again.
            this.Items = defaultsDefinitions.ToList();
        }

        public string GroupName { get; }

        public List<PropertyDefaultsDefinition> Items { get; }
    }
}
