/*
 * Autofac helpers that attach the validation or exception behavior to the MediatR pipeline of one
 * request type. Each comes in a plain ResultModel form and a ResultModel<TResponse> form. Each one
 * registers the behavior as the IPipelineBehavior for exactly that request and response pair, so
 * behaviors are opted in request by request. When both are registered for the same request, the
 * order of registration decides which one wraps the other. A null builder raises
 * ArgumentNullException before anything is registered.
 */
using Autofac;
using Ixdalin.VALVOZA.Common.Behaviors;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Common.Extensions;

public static class ContainerBuilderExtensions
{
    public static void RegisterValidator<TRequest>(this ContainerBuilder builder)
        where TRequest : IRequest<ResultModel>
    {
        if (builder == null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        // No lifetime is given, so Autofac's default creates a new behavior for each resolution.
        builder
            .RegisterType<ValidationBehavior<TRequest>>()
            .As<IPipelineBehavior<TRequest, ResultModel>>();
    }

    public static void RegisterValidator<TRequest, TResponse>(this ContainerBuilder builder)
        where TRequest : IRequest<ResultModel<TResponse>>
    {
        if (builder == null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        builder
            .RegisterType<ValidationBehavior<TRequest, TResponse>>()
            .As<IPipelineBehavior<TRequest, ResultModel<TResponse>>>();
    }

    public static void RegisterExceptionHandler<TRequest>(this ContainerBuilder builder)
        where TRequest : IRequest<ResultModel>
    {
        if (builder == null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        builder
            .RegisterType<ExceptionBehavior<TRequest>>()
            .As<IPipelineBehavior<TRequest, ResultModel>>();
    }

    /// <summary>
    /// The response type must be named explicitly because it cannot be inferred from TRequest in
    /// this call.
    /// </summary>
    public static void RegisterExceptionHandler<TRequest, TResponse>(this ContainerBuilder builder)
        where TRequest : IRequest<ResultModel<TResponse>>
    {
        if (builder == null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        builder
            .RegisterType<ExceptionBehavior<TRequest, TResponse>>()
            .As<IPipelineBehavior<TRequest, ResultModel<TResponse>>>();
    }
}
