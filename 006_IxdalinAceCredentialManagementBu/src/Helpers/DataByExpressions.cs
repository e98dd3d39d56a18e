/*
 * Builds a query over the context's set for T by chaining each expression as a Where, so every
 * expression must hold. With no expressions the whole set is returned, and nothing runs until the
 * query is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class DataByExpressions
    {
        public static IQueryable<T> GetDataByExpressions<T>(this DbContext datacontext, IEnumerable<Expression<Func<T, bool>>> expressions) where T : class
        {
            IQueryable<T> dataLinq = datacontext.Set<T>().AsQueryable();
            foreach (var item in expressions)
            {
                dataLinq = dataLinq.Where(item);
            }

            return dataLinq;
        }
    }
}
