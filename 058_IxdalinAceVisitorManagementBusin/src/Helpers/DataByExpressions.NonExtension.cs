/*
 * Builds an Entity Framework query for one entity type. It starts from the context's set for that
 * type and chains every predicate in the list with Where, so a row must satisfy all of them.
 * Nothing reaches the database until the caller enumerates the result.
 */
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    public static class DataByExpressions
    {
        /// <summary>
        /// Get a query of data with multiple linq expressions
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="dbContext"></param>
        /// <param name="expressions"></param>
        /// <returns></returns>
        public static IQueryable<TEntity> GetDataByExpressions<TEntity>(
            DbContext dbContext
            , List<Expression<Func<TEntity, bool>>> expressions) where TEntity : class
        {

            IQueryable<TEntity> query = dbContext.Set<TEntity>();
            // An empty list leaves the query as the whole set, and a null list throws as soon as
            // the loop starts.
            foreach (var item in expressions)
            {
                query = query.Where(item);
            }

            return query;
        }
    }
}
