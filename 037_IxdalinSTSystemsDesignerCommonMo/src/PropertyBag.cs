namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The property values of one node. Values are kept in <see cref="InternalStorage"/>; reads and
    /// writes go through the node's property definitions (getter, setter, validator, defaults).
    /// A key ending in "_" marks the property of that name as disabled.
    /// </summary>
    public class PropertyBag : DynamicPropertyBag
    {
        private readonly Node _node;

        public PropertyBag(Node node)
        {
            _node = node;
        }

        public Dictionary<string, object> InternalStorage { get; } = new Dictionary<string, object>();

        private IPropertyService Service => _node.RuntimeContext.PropertyService;

        public override object GetProperty(string propertyId)
        {
            var definition = Service.GetPropertyDefinition(propertyId, _node);
            if (definition == null)
            {
                return InternalStorage.TryGetValue(propertyId, out var value) ? value : null;
            }

            return definition.Getter.GetValue(_node, definition);
        }

        public T GetProperty<T>(string propertyId)
        {
            var value = GetProperty(propertyId);
            if (value == null)
            {
                return default(T);
            }

            if (value is T typed)
            {
                return typed;
            }

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            {
                return (T)Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
            }

            return (T)value;
        }

        public override void SetProperty(string propertyId, object value)
        {
            Service.SetPropertyValue(_node, propertyId, value);
        }

        public bool PropertyEquals(string propertyId, object value)
        {
            return Service.PropertyEquals(_node, propertyId, value);
        }

        public void EnableProperty(string propertyId, bool enable)
        {
            Service.EnableProperty(_node, propertyId, enable);
        }

        public bool IsPropertyEnabled(string propertyId)
        {
            return Service.IsPropertyEnabled(_node, propertyId);
        }

        public IEnumerable<PropertyDefinition> GetPropertyDefinitions()
        {
            return Service.GetProperties(_node);
        }
    }
}
