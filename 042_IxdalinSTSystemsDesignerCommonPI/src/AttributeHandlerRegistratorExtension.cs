/*
 * Registers an AttributeHandler built from the given path and attribute name as an
 * IPropertyHandler with Autofac, one instance per lifetime scope. Each call adds another
 * registration, so all of them resolve together as IEnumerable<IPropertyHandler>.
 */
using Autofac;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public static class AttributeHandlerRegistratorExtension
    {
        public static void RegisterAttributeHandler(
            this ContainerBuilder builder, string propertyName, string[] nodePath, string attributeName)
        {
            builder.Register(s => new AttributeHandler(propertyName, nodePath, attributeName))
                .As<IPropertyHandler>()
                .InstancePerLifetimeScope();
        }
    }
}
