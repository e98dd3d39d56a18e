using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Wrapper around autofac ILifetimeScope
    /// </summary>
    public interface ILifetimeScopeHandler : IDisposable
    {
        /// <summary>Resolve an instance of the provided registration within the context.</summary>
        /// <typeparam name="T">the Type of the instance.</typeparam>
        /// <returns>The component instance.</returns>
        /// <exception cref="T:Autofac.Core.Registration.ComponentNotRegisteredException">Thrown if the request cannot be
        /// fulfilled.</exception>
        /// <exception cref="T:Autofac.Core.DependencyResolutionException">Thrown if a dependency of the requested component cannot be
        /// resolved.</exception>
        T Resolve<T>();
    }
}
