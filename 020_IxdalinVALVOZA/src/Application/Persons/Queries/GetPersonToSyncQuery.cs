using System.ComponentModel.DataAnnotations;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Persons;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Persons.Queries;

/// <summary>
/// Request for a person to sync model
/// </summary>
internal sealed class GetPersonToSyncQuery : IRequest<ResultModel<PersonToSyncModel>>
{
    #region Properties

    /// <summary>
    /// The ACE identifier of the person to sync
    /// </summary>
    [Required]
    public string AcePersonId { get; init; } = string.Empty;

    #endregion
}
