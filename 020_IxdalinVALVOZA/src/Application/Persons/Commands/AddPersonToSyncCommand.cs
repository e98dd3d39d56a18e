using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Common.Models;
using FluentValidation;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed record AddPersonToSyncCommand(
    /// <summary>Gets the person to to sync a system identifier.</summary>
    string AcePersonId) : IRequest<ResultModel>;


/// <summary>
/// Command handler for adding person to sync
/// </summary>
internal sealed class AddPersonToSyncCommandHandler : IRequestHandler<AddPersonToSyncCommand, ResultModel>
{
    private readonly ILogger<AddPersonToSyncCommandHandler> _logger;
    private readonly IPersonToSyncService _service; // Das IPersonToSyncService muss hier injiziert werden

    /// <summary>
    /// Initializes a new instance of the <see cref="AddPersonToSyncCommandHandler"/> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="service">The service for person to sync operations.</param>
    public AddPersonToSyncCommandHandler(
        ILogger<AddPersonToSyncCommandHandler> logger,
        IPersonToSyncService service)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }
    /// <summary>
    /// Handles the add operation for person to sync.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The cancellationToken.</param>
    /// <returns></returns>
    public async Task<ResultModel> Handle(AddPersonToSyncCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(AddPersonToSyncCommandHandler));

        try
        {
            await _service.AddAsync(request.AcePersonId, cancellationToken);

            return ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(AddPersonToSyncCommandHandler));
            return ResultModel.FailureResult(ex);
        }
    }
}

/// <summary>
/// Minimum and maximum of 16 together mean the identifier must be exactly 16 characters long.
/// </summary>
internal sealed class AddPersonToSyncCommandValidator : AbstractValidator<AddPersonToSyncCommand>
{
    public AddPersonToSyncCommandValidator()
    {
        // WithMessage attaches only to the rule just before it, MaximumLength. NotEmpty and
        // MinimumLength keep FluentValidation's default messages.
        RuleFor(x => x.AcePersonId)
            .NotEmpty()
            .MinimumLength(16)
            .MaximumLength(16)
            .WithMessage("Error_AmsPersonIdentifierIsMissing");
    }
}
