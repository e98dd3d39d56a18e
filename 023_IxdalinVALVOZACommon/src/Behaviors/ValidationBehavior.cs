/*
 * Runs an optional FluentValidation validator before the rest of the pipeline, in two variants:
 * one for ResultModel<TResponse> and one for plain ResultModel. A failed validation stops the
 * request and returns a failure result instead of calling the handler. When no validator is
 * registered for the request type, the constructor default of null lets every request through.
 */
using Ixdalin.VALVOZA.Common.Models;
using FluentValidation;
using MediatR;
using System.Net;

namespace Ixdalin.VALVOZA.Common.Behaviors;

internal sealed class ValidationBehavior<TRequest, TResponse>(IValidator<TRequest>? validator = default) : IPipelineBehavior<TRequest, ResultModel<TResponse>> where TRequest : IRequest<ResultModel<TResponse>>
{
    private readonly IValidator<TRequest>? _validator = validator;

    public async Task<ResultModel<TResponse>> Handle(TRequest request, RequestHandlerDelegate<ResultModel<TResponse>> next, CancellationToken cancellationToken)
    {
        if (_validator != default)
        {
            var validationResult = await _validator.ValidateAsync(request, cancellationToken);

            if (!validationResult.IsValid)
            {
                // Only the first error is reported, even when the validator returns several.
                var error = validationResult.Errors.FirstOrDefault();
                // The fixed text covers a failed result whose error list is empty.
                var exception = new ValidationException(error?.ErrorMessage ?? "Validation failed");
                // The error code is compared with "NotFound", the enum name's string, so a rule
                // that sets that code yields a not-found failure; any other code gives an ordinary
                // failure.
                return error?.ErrorCode == HttpStatusCode.NotFound.ToString() ? ResultModel<TResponse>.FailureModelResultNotFound(exception) : ResultModel<TResponse>.FailureModelResult(exception, false);
            }
        }

        // Reached only when there is no validator or the request passed validation.
        return await next();
    }
}

internal sealed class ValidationBehavior<TRequest>(IValidator<TRequest>? validator = default) : IPipelineBehavior<TRequest, ResultModel> where TRequest : IRequest<ResultModel>
{
    private readonly IValidator<TRequest>? _validator = validator;

    public async Task<ResultModel> Handle(TRequest request, RequestHandlerDelegate<ResultModel> next, CancellationToken cancellationToken)
    {
        if (_validator != default)
        {
            var validationResult = await _validator.ValidateAsync(request, cancellationToken);

            if (!validationResult.IsValid)
            {
                var error = validationResult.Errors.FirstOrDefault();
                var exception = new ValidationException(error?.ErrorMessage ?? "Validation failed");
                return error?.ErrorCode == HttpStatusCode.NotFound.ToString() ? ResultModel.FailureResultNotFound(exception) : ResultModel.FailureResult(exception, false);
            }
        }

        return await next();
    }
}
