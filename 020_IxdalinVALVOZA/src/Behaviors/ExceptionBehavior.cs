/*
 * Wraps MediatR request handling so that failures come back as result models carrying a translated
 * message instead of as thrown exceptions. The two classes are twins: one serves handlers
 * returning a typed ResultModel<TResponse>, the other handlers returning plain ResultModel. Both
 * ask the injected translator for the message text. A successful result passes through unchanged.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Application;
using Ixdalin.VALVOZA.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Behaviors;

internal sealed class ExceptionBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, ResultModel<TResponse>>
    where TRequest : IRequest<ResultModel<TResponse>>
{
    private readonly IExceptionTranslator _exceptionTranslator;

    public ExceptionBehavior(IExceptionTranslator exceptionTranslator)
    {
        _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));
    }

    public async Task<ResultModel<TResponse>> Handle(
        TRequest request,
        RequestHandlerDelegate<ResultModel<TResponse>> next,
        CancellationToken cancellationToken)
    {
        try
        {
            var result = await next();

            // A failed result from the handler is rebuilt so that its translated message is filled
            // in. IsNotFound is carried over, so a not-found failure stays one.
            if (result.Exception != null)
            {
                return new ResultModel<TResponse>(result.Exception, result.IsNotFound, _exceptionTranslator.Translate(result.Exception));
            }

            return result;
        }
        catch (Exception ex)
        {
            // Thrown exceptions, including cancellation, become a failed result here and are not
            // rethrown. Such results are never marked as not found.
            return new ResultModel<TResponse>(ex, false, _exceptionTranslator.Translate(ex));
        }
    }
}

internal sealed class ExceptionBehavior<TRequest> : IPipelineBehavior<TRequest, ResultModel>
    where TRequest : IRequest<ResultModel>
{
    private readonly IExceptionTranslator _exceptionTranslator;

    public ExceptionBehavior(IExceptionTranslator exceptionTranslator)
    {
        _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));
    }

    public async Task<ResultModel> Handle(
        TRequest request,
        RequestHandlerDelegate<ResultModel> next,
        CancellationToken cancellationToken)
    {
        try
        {
            var result = await next();

            if (result.Exception != null)
            {
                return new ResultModel(result.Exception, result.IsNotFound, _exceptionTranslator.Translate(result.Exception));
            }

            return result;
        }
        catch (Exception ex)
        {
            return new ResultModel(ex, false, _exceptionTranslator.Translate(ex));
        }
    }
}
