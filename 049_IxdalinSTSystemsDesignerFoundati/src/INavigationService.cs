using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface to expose the API to an object
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Triggers while navigating to a new page
        /// </summary>
        event EventHandler<EventArgs<object>> Navigating;

        /// <summary>
        /// Triggers when navigation is complete
        /// </summary>
        event EventHandler<EventArgs<object>> Navigated;

        /// <summary>
        /// Registers an object for page navigation
        /// </summary>
        /// <param name="entity">entity to be registered</param>
        /// <param name="activate">activate callback</param>
        void Register(object entity, Action activate);

        /// <summary>
        /// Removes the registered object
        /// </summary>
        /// <param name="entity">entity to be un registered</param>
        void Unregister(object entity);

        /// <summary>
        /// Navigates to a given model/entity
        /// </summary>
        /// <param name="entity">entity to be navigated</param>
        void Navigate(object entity);
    }
}
