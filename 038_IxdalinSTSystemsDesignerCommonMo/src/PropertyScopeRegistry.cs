/*
 * Looks up a scope provider by type: GetScope returns the first registered provider that is a T
 * and throws if none matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class PropertyScopeRegistry : IPropertyScopeRegistry
    {
        private readonly IEnumerable<IPropertyScopeProvider> _providers;

        public PropertyScopeRegistry(IEnumerable<IPropertyScopeProvider> providers) => 
            _providers = providers;

        public IPropertyScopeProvider GetScope<T>() => 
            _providers.First(s => s is T);
    }
}
