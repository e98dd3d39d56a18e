/*
 * Autofac resolve middleware that runs in the parameter selection phase. It builds
 * IConfigurationParameter<T> objects for a T known only at runtime by closing a generic factory
 * method through reflection.
 */
using System;
using System.Reflection;
using System.Linq;
using Autofac;
using Autofac.Core;
using Autofac.Core.Resolving.Pipeline;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal partial class ConfigurationsMiddleware : IResolveMiddleware
    {
        public PipelinePhase Phase { get => PipelinePhase.ParameterSelection; }

        private object CreateConfiguration( Type parameterType, IConfiguration configuration )
        {
            var genericArgument = parameterType.GetGenericArguments().First();
            // The lookup uses nameof, so renaming the factory keeps it working, and
            // NonPublic|Instance matches its private instance declaration. For parameter type
            // IConfigurationParameter<Foo>, Foo closes the method. MakeGenericMethod throws if Foo
            // lacks a public parameterless constructor.
            var createMethod = this.GetType().GetMethod( nameof( GetConfigurationParameter ), BindingFlags.Instance | BindingFlags.NonPublic ).MakeGenericMethod(genericArgument);
            return createMethod.Invoke(this, new [] { configuration });
        }

        private IConfigurationParameter<T> GetConfigurationParameter<T>( IConfiguration configuration ) where T : new()
        {
            return new ConfigurationParameter<T>( configuration );
        }
    }
}
