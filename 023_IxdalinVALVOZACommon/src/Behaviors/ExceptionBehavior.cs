/*
 * Turns failures in a MediatR request pipeline into ResultModel values that carry a translated
 * message, in two variants: one for ResultModel<TResponse> and one for plain ResultModel. A result
 * returned with an exception is rebuilt so it also holds the translator's output. An exception
 * thrown further down the pipeline is caught and wrapped instead of propagating.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using MediatR;

namespace Ixdalin.VALVOZA.Common.Behaviors;

internal sealed class ExceptionBehavior<TRequest, TResponse>(IExceptionTranslator exceptionTranslator) : IPipelineBehavior<TRequest, ResultModel<TResponse>> where TRequest : IRequest<ResultModel<TResponse>>
{
    private readonly IExceptionTranslator _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));

    public async Task<ResultModel<TResponse>> Handle(TRequest request, RequestHandlerDelegate<ResultModel<TResponse>> next, CancellationToken cancellationToken)
    {
        try
        {
            var result = await next();

            // The handler's IsNotFound flag is kept and only the translated message is added; a
            // result without an exception is passed through as is.
            return result.Exception != default
                ? new ResultModel<TResponse>(result.Exception, result.IsNotFound, _exceptionTranslator.Translate(result.Exception))
                : result;
        }
        catch (Exception exception)
        {
            // This catches every exception type, cancellation included, and always marks the
            // result as not a not-found case.
            return new ResultModel<TResponse>(exception, false, _exceptionTranslator.Translate(exception));
        }
    }
}

internal sealed class ExceptionBehavior<TRequest>(IExceptionTranslator exceptionTranslator) : IPipelineBehavior<TRequest, ResultModel> where TRequest : IRequest<ResultModel>
{
    private readonly IExceptionTranslator _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));

    public async Task<ResultModel> Handle(TRequest request, RequestHandlerDelegate<ResultModel> next, CancellationToken cancellationToken)
    {
        try
        {
            var result = await next();

            return result.Exception != default
                ? new ResultModel(result.Exception, result.IsNotFound, _exceptionTranslator.Translate(result.Exception))
                : result;
        }
        catch (Exception exception)
        {
            // Same as the generic variant: the thrown exception becomes a failure result with
            // IsNotFound false.
            return new ResultModel(exception, false, _exceptionTranslator.Translate(exception));
        }
    }
}
