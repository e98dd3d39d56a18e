/*
 * Supplies a property's default value from system settings, looked up by property id alone. The
 * node is not consulted, so all nodes share the same default.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class OptionsDefaultValueProvider : IDefaultValueProvider
    {
        private readonly ISystemSettingsValueGetter _valuesGetter;
        public OptionsDefaultValueProvider(ISystemSettingsValueGetter valuesGetter)
        {
            _valuesGetter = valuesGetter;
        }

        public object GetDefaultValue(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);
            return _valuesGetter.GetPropertyDefaultValue(propertyDefinition.PropertyId);
        }
    }
}
