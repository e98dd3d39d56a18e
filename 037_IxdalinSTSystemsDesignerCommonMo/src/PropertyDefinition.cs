namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    /// <summary>
    /// Describes one property of the model: its id and type, and the parts that get, set,
    /// validate, initialize, store, format and compare its value. A definition with a scope is
    /// added to every product of that scope; the others only to the products that list them.
    /// </summary>
    public class PropertyDefinition
    {
        private readonly IPropertyScopeRegistry _scopeRegistry;

        public PropertyDefinition(string propertyId, Type type, IPropertyScopeRegistry scopeRegistry, IDisplayNameProvider displayNameProvider)
        {
            PropertyId = propertyId;
            Type = type;
            _scopeRegistry = scopeRegistry;
            DisplayNameProvider = displayNameProvider;
            Formatter = new DefaultPropertyFormatter();
            Comparer = new DefaultPropertyComparer();
        }

        public string PropertyId { get; }

        public Type Type { get; }

        public IDisplayNameProvider DisplayNameProvider { get; set; }

        public IPropertyScopeProvider Scope { get; set; }

        public IPropertyGetter Getter { get; set; }

        public IPropertySetter Setter { get; set; }

        public IPropertyInitializer Initializer { get; set; }

        public IPropertyPersistency Persistency { get; set; }

        public IPropertyValidator Validator { get; set; }

        public IDefaultValueProvider DefaultValueProvider { get; set; }

        public IPropertyFormatter Formatter { get; set; }

        public IPropertyComparer Comparer { get; set; }

        public IPropertyAggragationRepresenter AggragationRepresenter { get; set; }

        /// <summary>
        /// Gets a value indicating whether the value cannot be set (no setter).
        /// </summary>
        public bool IsReadOnly => Setter == null;

        /// <summary>
        /// Adds the property to all products.
        /// </summary>
        public PropertyDefinition AsGlobal()
        {
            Scope = _scopeRegistry.GetScope<PropertyScopeGlobal>();
            return this;
        }

        /// <summary>
        /// Adds the property to all scoped products.
        /// </summary>
        public PropertyDefinition AsScoped()
        {
            Scope = _scopeRegistry.GetScope<PropertyScopeScoped>();
            return this;
        }

        /// <summary>
        /// Removes the setter and the persistency: the value is shown, never set or stored.
        /// </summary>
        public PropertyDefinition AsReadOnly()
        {
            Setter = null;
            Persistency = null;
            return this;
        }

        public PropertyDefinition WithGetter(IPropertyGetter getter)
        {
            Getter = getter;
            return this;
        }

        public PropertyDefinition WithSetter(IPropertySetter setter)
        {
            Setter = setter;
            return this;
        }

        public PropertyDefinition WithInitializer(IPropertyInitializer initializer)
        {
            Initializer = initializer;
            return this;
        }

        public PropertyDefinition WithPersistency(IPropertyPersistency persistency)
        {
            Persistency = persistency;
            return this;
        }

        public PropertyDefinition WithValidator(IPropertyValidator validator)
        {
            Validator = validator;
            return this;
        }

        /// <summary>
        /// Uses the object for every part of the property that it implements.
        /// </summary>
        public PropertyDefinition WithImplementations(object implementation)
        {
            if (implementation is IPropertyGetter getter)
            {
                Getter = getter;
            }

            if (implementation is IPropertySetter setter)
            {
                Setter = setter;
            }

            if (implementation is IPropertyInitializer initializer)
            {
                Initializer = initializer;
            }

            if (implementation is IPropertyPersistency persistency)
            {
                Persistency = persistency;
            }

            if (implementation is IPropertyValidator validator)
            {
                Validator = validator;
            }

            if (implementation is IDefaultValueProvider defaultValueProvider)
            {
                DefaultValueProvider = defaultValueProvider;
            }

            if (implementation is IPropertyFormatter formatter)
            {
                Formatter = formatter;
            }

            if (implementation is IPropertyComparer comparer)
            {
                Comparer = comparer;
            }

            if (implementation is IPropertyAggragationRepresenter representer)
            {
                AggragationRepresenter = representer;
            }

            if (implementation is IPropertyScopeProvider scope)
            {
                Scope = scope;
            }

            return this;
        }

        public override string ToString()
        {
            return PropertyId;
        }
    }
}
