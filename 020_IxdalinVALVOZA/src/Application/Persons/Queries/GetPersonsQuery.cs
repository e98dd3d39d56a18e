using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Persons;
using MediatR;
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.VALVOZA.Application.Persons.Queries
{
    /// <summary>
    /// Query to retrieve a list of persons with optional search and pagination parameters.
    /// </summary>
    public sealed record GetPersonsQuery : IRequest<ResultModel<PersonListModel>>
    {
        /// <summary>
        /// Gets or initializes the search parameter.
        /// </summary>
        [MaxLength(512)]
        public string? Search { get; init; }

        /// <summary>
        /// Gets or initializes the sort order.
        /// </summary>
        public PersonSortOrder SortOrder { get; init; }

        /// <summary>
        /// Gets or initializes the pagination parameters.
        /// </summary>
        public NextCursor? NextCursor { get; init; }

        /// <summary>
        /// Gets or initializes the access profile filter.
        /// </summary>
        public AccessProfileFilter? AccessProfileFilter { get; init; }

        /// <summary>
        /// Gets or initializes the person active filter.
        /// </summary>
        public PersonActiveFilter? PersonActiveFilter { get; init; }

        /// <summary>
        /// Gets or initializes the person active on filter.
        /// </summary>
        public PersonActiveOnFilter? PersonActiveOnFilter { get; init; }

        /// <summary>
        /// Gets or initializes the person connection filter.
        /// </summary>
        public PersonConnectionFilter? PersonConnectionFilter { get; init; }

        /// <summary>
        /// Gets or initializes the user type filter.
        /// </summary>
        public UserTypeFilter? UserTypeFilter { get; init; }

        /// <summary>
        /// Gets or initializes the device user filter.
        /// </summary>
        public DeviceUserFilter? DeviceUserFilter { get; init; }
    }
}
