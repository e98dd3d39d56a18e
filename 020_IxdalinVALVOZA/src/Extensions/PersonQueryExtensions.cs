/*
 * Adds ordering to person queries. OrderByCriteria forwards to ApplyOrder, which chooses the
 * ascending or descending helper by direction. Each helper turns the column into key selectors
 * over the person's name and access details. Name is the one column that sorts on two keys.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Models.Persons;
using System.Linq;

namespace Ixdalin.VALVOZA.Extensions
{
    internal static class PersonQueryExtensions
    {
        public static IQueryable<Person> OrderByCriteria(this IQueryable<Person> query,
            PersonOrderColumn criteria,
            SortingDirections direction)
        {
            return ApplyOrder(query, criteria, direction);
        }

        #region Private Methods

        private static IQueryable<Person> ApplyOrder(IQueryable<Person> query,
            PersonOrderColumn criteria,
            SortingDirections direction)
        {
            // Only Ascending sorts ascending, and every other direction value sorts descending.
            return direction switch
            {
                not SortingDirections.Ascending => SortDescending(query, criteria),
                _ => SortAscending(query, criteria),
            };
        }

        private static IQueryable<Person> SortAscending(IQueryable<Person> query,
            PersonOrderColumn criteria)
        {
            // Name sorts by last name and breaks ties by first name, so "Zoe Kim" comes before
            // "Ann Lee", which comes before "Bob Lee". None orders by Id, and an unlisted column
            // leaves the query unordered.
            return criteria switch
            {
                PersonOrderColumn.None => query.OrderBy(x => x.Id),
                PersonOrderColumn.Name => query
                    .OrderBy(x => x.Name.LastName)
                    .ThenBy(x => x.Name.FirstName),
                PersonOrderColumn.FirstName => query.OrderBy(x => x.Name.FirstName),
                PersonOrderColumn.LastName => query.OrderBy(x => x.Name.LastName),
                PersonOrderColumn.UserId => query.OrderBy(x => x.Access.LoginID),
                PersonOrderColumn.ActiveOn => query.OrderBy(x => x.Access.AccessStartDate),
                _ => query,
            };
        }

        private static IQueryable<Person> SortDescending(IQueryable<Person> query,
            PersonOrderColumn criteria)
        {
            // Both name keys flip together, so for Name the descending order is the exact reverse
            // of the ascending one.
            return criteria switch
            {
                PersonOrderColumn.None => query.OrderByDescending(x => x.Id),
                PersonOrderColumn.Name => query.OrderByDescending(x => x.Name.LastName)
                    .ThenByDescending(x => x.Name.FirstName),
                PersonOrderColumn.FirstName => query.OrderByDescending(x => x.Name.FirstName),
                PersonOrderColumn.LastName => query.OrderByDescending(x => x.Name.LastName),
                PersonOrderColumn.UserId => query.OrderByDescending(x => x.Access.LoginID),
                PersonOrderColumn.ActiveOn => query.OrderByDescending(x => x.Access.AccessStartDate),
                _ => query,
            };
        }
        #endregion
    }
}
