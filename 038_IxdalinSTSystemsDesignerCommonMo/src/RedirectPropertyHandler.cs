namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Read-only getter that hands the value lookup on to a service.
    /// </summary>
    public class RedirectPropertyHandler<T> : IPropertyGetter
    {
        private readonly T _service;
        private readonly Func<Node, PropertyDefinition, T, object> _getter;

        public RedirectPropertyHandler(T service, Func<Node, PropertyDefinition, T, object> getter)
        {
            ArgumentChecker.ThrowIfNullFast(getter);
            _service = service;
            _getter = getter;
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            return _getter(node, propertyDefinition, _service);
        }
    }
}
