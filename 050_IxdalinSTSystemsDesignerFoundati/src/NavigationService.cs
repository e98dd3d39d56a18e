/*
 * Maps entity objects to activation actions. Each Navigate call raises Navigating, runs the
 * entity's action if one is registered, then raises Navigated; both events fire even for
 * unregistered entities. Register replaces any existing action for the same entity, and Unregister
 * of an unknown entity does nothing.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class NavigationService : INavigationService
    {
        #region INavigationService implementation

        /// <summary>
        /// The empty delegates let Navigate raise the events without a null check.
        /// </summary>
        public event EventHandler<EventArgs<object>> Navigating = delegate { };
        public event EventHandler<EventArgs<object>> Navigated = delegate { };

        public void Navigate(object entity)
        {
            ArgumentChecker.ThrowIfNull(() => entity);

            this.Navigating(this, new EventArgs<object>(entity));

            Action activate;
            if (this._registry.TryGetValue(entity, out activate))
            {
                activate();
            }

            this.Navigated(this, new EventArgs<object>(entity));
        }

        public void Register(object entity, Action activate)
        {
            this._registry[entity] = activate;
        }
        #endregion

        public void Unregister(object entity)
        {
            this._registry.Remove(entity);
        }
        private Dictionary<object, Action> _registry = new Dictionary<object, Action>();
    }
}
