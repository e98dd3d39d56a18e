/*
 * Runs the FluentValidation validator registered for a request, if there is one, before the
 * handler runs. When validation fails, it returns a failure result and skips the handler. The
 * typed and untyped classes differ only in which ResultModel factory builds that failure. Nothing
 * is thrown: the ValidationException travels inside the result.
 */
using Ixdalin.VALVOZA.Common.Models;
using System.Net;
using Ixdalin.VALVOZA.Models;
using FluentValidation;
using MediatR;

namespace Ixdalin.VALVOZA.Behaviors;

internal sealed class ValidationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, ResultModel<TResponse>>
    where TRequest : IRequest<ResultModel<TResponse>>
{
    private readonly IValidator<TRequest>? _validator;

    /// <summary>
    /// The validator defaults to null, so requests with no registered validator still resolve this
    /// behavior and go straight to the next step.
    /// </summary>
    public ValidationBehavior(IValidator<TRequest>? validator = null)
    {
        _validator = validator;
    }

    public async Task<ResultModel<TResponse>> Handle(
        TRequest request,
        RequestHandlerDelegate<ResultModel<TResponse>> next,
        CancellationToken cancellationToken)
    {
        if (_validator is not null)
        {
            var validationResult = await _validator.ValidateAsync(request, cancellationToken);

            if (!validationResult.IsValid)
            {
                // Only the first failure is reported and any further errors are dropped. If the
                // error list is empty, the generic message below is used instead.
                var firstValidationFailure = validationResult.Errors.FirstOrDefault();
                string exceptionMessage = firstValidationFailure?.ErrorMessage ?? "Validation failed";
                var ex = new ValidationException(exceptionMessage);

                // HttpStatusCode.NotFound.ToString() is "NotFound", so a rule that sets that error
                // code yields a not-found failure. Any other code, or none, gives an ordinary
                // failure, and the handler is not called in either case.
                return firstValidationFailure?.ErrorCode == HttpStatusCode.NotFound.ToString() ?
                    ResultModel<TResponse>.FailureModelResultNotFound(ex) :
                    ResultModel<TResponse>.FailureModelResult(ex);
            }
        }

        return await next();
    }
}

internal sealed class ValidationBehavior<TRequest> : IPipelineBehavior<TRequest, ResultModel>
    where TRequest : IRequest<ResultModel>
{
    private readonly IValidator<TRequest>? _validator;

    public ValidationBehavior(IValidator<TRequest>? validator = null)
    {
        _validator = validator;
    }

    public async Task<ResultModel> Handle(
        TRequest request,
        RequestHandlerDelegate<ResultModel> next,
        CancellationToken cancellationToken)
    {
        if (_validator is not null)
        {
            var validationResult = await _validator.ValidateAsync(request, cancellationToken);

            if (!validationResult.IsValid)
            {
                var firstValidationFailure = validationResult.Errors.FirstOrDefault();
                string exceptionMessage = firstValidationFailure?.ErrorMessage ?? "Validation failed";
                var ex = new ValidationException(exceptionMessage);

                return firstValidationFailure?.ErrorCode == HttpStatusCode.NotFound.ToString() ?
                    ResultModel.FailureResultNotFound(ex) :
                    ResultModel.FailureResult(ex);
            }
        }

        return await next();
    }
}
