/*
 * Autofac helper that registers ModelCollection<T> as IModelCollection<T>, labelled with a name
 * through NamedMetadata.
 */
using Autofac;
using Autofac.Builder;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public static class RegisterCollectionExtension
{
	public static IRegistrationBuilder<IModelCollection<T>, ConcreteReflectionActivatorData, SingleRegistrationStyle> RegisterCollection<T>(this ContainerBuilder builder, string name)
	{
		// SingleInstance makes every resolve of this registration return the same collection.
		return builder.RegisterType<ModelCollection<T>>().As<IModelCollection<T>>().WithMetadata<NamedMetadata>(delegate(MetadataConfiguration<NamedMetadata> m)
		{
		    m.For((s => s.Name), name);
		}).SingleInstance();
	}
}
