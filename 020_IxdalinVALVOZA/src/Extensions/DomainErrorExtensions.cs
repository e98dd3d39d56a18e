/*
 * Turns a domain error into a failed result. When the error or its exception is null, a new
 * DatabaseException is substituted, and isNotFound is passed through unchanged.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Extensions
{
    internal static class DomainErrorExtensions
    {
        public static ResultModel ToFailureResult(this DomainError error, bool isNotFound = false)
        {
            return new ResultModel(error?.Exception ?? new DatabaseException(),
                isNotFound: isNotFound);
        }

        /// <summary>
        /// Works the same as ToFailureResult but is typed for callers that return a model result.
        /// </summary>
        public static ResultModel<TModel> ToFailureModelResult<TModel>(this DomainError error, bool isNotFound = false)
        {
            return new ResultModel<TModel>(error?.Exception ?? new DatabaseException(),
                isNotFound: isNotFound);
        }
    }
}
