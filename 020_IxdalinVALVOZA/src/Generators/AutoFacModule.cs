using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Ixdalin.VALVOZA.Common.Extensions;
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Generators;

/// <summary>
/// Registers the validation and exception-translation behaviours for every request of this
/// assembly that answers with a <see cref="ResultModel"/> or <see cref="ResultModel{T}"/>, as the
/// generated modules of the libraries do for theirs.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class AutoFacModule : Autofac.Module
{
    protected override void Load(Autofac.ContainerBuilder builder)
    {
        var extensions = typeof(ContainerBuilderExtensions).GetMethods(BindingFlags.Public | BindingFlags.Static);
        foreach (var requestType in ThisAssembly.GetTypes().Where(t => t is { IsClass: true, IsAbstract: false, IsGenericTypeDefinition: false }))
        {
            foreach (var requestInterface in requestType.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequest<>)))
            {
                var response = requestInterface.GetGenericArguments()[0];
                Type[] typeArguments = response == typeof(ResultModel)
                    ? [requestType]
                    : response.IsGenericType && response.GetGenericTypeDefinition() == typeof(ResultModel<>)
                        ? [requestType, response.GetGenericArguments()[0]]
                        : [];
                if (typeArguments.Length == 0)
                {
                    continue;
                }

                foreach (var name in new[] { nameof(ContainerBuilderExtensions.RegisterExceptionHandler), nameof(ContainerBuilderExtensions.RegisterValidator) })
                {
                    extensions.Single(m => m.Name == name && m.GetGenericArguments().Length == typeArguments.Length)
                              .MakeGenericMethod(typeArguments)
                              .Invoke(null, [builder]);
                }
            }
        }
    }
}
