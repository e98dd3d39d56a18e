using Autofac;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    /// <summary>
    /// Extension class containing methods to register technical handler into builder.
    /// </summary>
    public static class TechnicalHandlerRegistratorExtension
    {
        /// <summary>
        /// Registers a PropertyHandler in the given builder.
        /// </summary>
        /// <param name="builder">The Autofac <see cref="ContainerBuilder"/> into which the <see cref="TechnicalHandler"/> should be registered.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyKey">Name of the property key.</param>
        public static void RegisterTechnicalHandler(this ContainerBuilder builder, string propertyName, string propertyKey)
        {
            // Each call adds another IPropertyHandler registration. Resolving the full set of
            // handlers yields one instance per registration within each lifetime scope.
            builder.Register(s => new TechnicalHandler(propertyName, propertyKey)).As<IPropertyHandler>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers a PropertyHandler in the given builder.
        /// </summary>
        /// <param name="builder">The Autofac <see cref="ContainerBuilder"/> into which the <see cref="MinMaxTechnicalHandler"/> should be registered.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyKey">Name of the property key.</param>
        public static void RegisterMinTechnicalHandler(this ContainerBuilder builder, string propertyName, string propertyKey)
        {
            // Passing true selects the minimum variant of the min/max handler; the max
            // registration passes false.
            builder.Register(s => new MinMaxTechnicalHandler(propertyName, propertyKey, true)).As<IPropertyHandler>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers a PropertyHandler in the given builder.
        /// </summary>
        /// <param name="builder">The Autofac <see cref="ContainerBuilder"/> into which the <see cref="MinMaxTechnicalHandler"/> should be registered.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyKey">Name of the property key.</param>
        public static void RegisterMaxTechnicalHandler(this ContainerBuilder builder, string propertyName, string propertyKey)
        {
            builder.Register(s => new MinMaxTechnicalHandler(propertyName, propertyKey, false)).As<IPropertyHandler>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers a PropertyHandler in the given builder.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="builder">The Autofac <see cref="ContainerBuilder"/> into which the handler should be registered.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyKey">Name of the property key.</param>
        public static void RegisterCustomTechnicalHandler<T>(this ContainerBuilder builder, string propertyName, string propertyKey) where T : TechnicalHandler
        {
            object[] args = { propertyName, propertyKey };

            // Activator looks for a constructor of T taking exactly two strings in this order. If
            // T lacks one, the failure surfaces only when the handler is resolved, not when it is
            // registered.
            builder.Register(s => (T)System.Activator.CreateInstance(typeof(T), args)).As<IPropertyHandler>().InstancePerLifetimeScope();
        }
    }
}
