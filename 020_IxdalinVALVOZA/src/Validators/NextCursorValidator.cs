/*
 * Validates a paging cursor: PageSize must lie between the minimum and maximum page-size
 * constants, both inclusive, or the out-of-range message key is reported.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Constants;
using FluentValidation;

namespace Ixdalin.VALVOZA.Validators;

internal sealed class NextCursorValidator : AbstractValidator<NextCursor>
{
    public NextCursorValidator()
    {
        RuleFor(x => x.PageSize)
            .InclusiveBetween(RuleConstants.PageSizeMinimum, RuleConstants.PageSizeMaximum)
                .WithMessage($"Error_RequestedForHistoryEntriesIsOutOfRange");
    }
}
