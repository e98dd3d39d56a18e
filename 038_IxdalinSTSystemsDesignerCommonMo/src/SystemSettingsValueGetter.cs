/*
 * Looks up a property's default value from definitions captured once at construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class SystemSettingsValueGetter : ISystemSettingsValueGetter
    {
        public SystemSettingsValueGetter(IEnumerable<PropertyDefaultsDefinition> defaultsDefinitions)
        {
            _defaultsDefinitions = defaultsDefinitions.ToList();
        }

        public object GetPropertyDefaultValue(string propertyId)
        {
            // The first match wins when ids are duplicated, and an unknown id makes First throw
            // InvalidOperationException.
            return _defaultsDefinitions.First(dd => dd.PropertyId == propertyId).Value;
        }

        private readonly List<PropertyDefaultsDefinition> _defaultsDefinitions;
    }
}
