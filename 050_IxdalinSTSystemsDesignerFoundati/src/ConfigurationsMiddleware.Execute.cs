using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using Autofac.Core.Resolving.Pipeline;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal partial class ConfigurationsMiddleware
    {
        /// <summary>
        /// Lets every constructor take an IConfigurationParameter&lt;T&gt;: such a parameter is
        /// filled with the configuration value of type T, read through IConfiguration.
        /// </summary>
        public void Execute(ResolveRequestContext context, Action<ResolveRequestContext> next)
        {
            var configurationParameter = new ResolvedParameter(
                (parameter, c) => parameter.ParameterType.IsGenericType
                    && parameter.ParameterType.GetGenericTypeDefinition() == typeof(IConfigurationParameter<>),
                (parameter, c) => CreateConfiguration(parameter.ParameterType, c.Resolve<IConfiguration>()));

            context.ChangeParameters(context.Parameters.Concat(new Parameter[] { configurationParameter }));
            next(context);
        }
    }
}
