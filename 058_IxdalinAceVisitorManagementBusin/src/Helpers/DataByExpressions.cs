/*
 * Provides, as an extension method on a DbContext, a query builder that starts from the context's
 * entity set and applies each predicate from any enumerable sequence with Where. All predicates
 * must therefore hold together, and execution waits until the result is enumerated.
 */
using System.Linq.Expressions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    public static class DataByExpressions
    {
        /// <summary>
        /// Получить данные из таблицы
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="datacontext"></param>
        /// <param name="expressions"></param>
        /// <returns></returns>
        public static IQueryable<T> GetDataByExpressions<T>(this Microsoft.EntityFrameworkCore.DbContext datacontext, IEnumerable<Expression<Func<T, bool>>> expressions) where T : class
        {
            var res = datacontext.Set<T>().AsQueryable();

            // Each pass narrows the query further, and an empty sequence returns the unfiltered
            // set.
            foreach (var expr in expressions)
            {
                res = res.Where(expr);
            }

            return res;
        }
    }
}
