/*
 * Holds a person sort column and direction, both settable only during initialization.
 */
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Models.Persons;

public sealed class PersonSortOrder
{
    public PersonOrderColumn OrderColumn { get; init; }
    public SortingDirections SortingDirection { get; init; }
    
}
