/*
 * Opens a child Autofac lifetime scope from the injected scope and resolves services from it.
 * Dispose releases the child scope once, and later calls find the field null and do nothing.
 */
using Autofac;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class LifetimeScopeHandler : ILifetimeScopeHandler
    {
        private ILifetimeScope _scope;

        public LifetimeScopeHandler(ILifetimeScope container)
        {
            this._scope = container.BeginLifetimeScope();
        }

        public T Resolve<T>()
        {
            return this._scope.Resolve<T>();
        }

        public void Dispose()
        {
            if (this._scope != null)
            {
                this._scope.Dispose();
                this._scope = null;
            }
        }
    }
}
