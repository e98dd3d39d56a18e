using System;
using System.Net;
using Ixdalin.Access.MobileAccessBackend.Common.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Access.MobileAccessBackend.Configuration.Configuration
{
    /// <summary>
    /// Error handling filter.
    /// </summary>
    public class ErrorHandlingFilter : ExceptionFilterAttribute
    {
        private readonly ILoggerFactory _loggerFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorHandlingFilter"/> class.
        /// </summary>
        /// <param name="loggerFactory">Logger factory.</param>
        public ErrorHandlingFilter(ILoggerFactory loggerFactory)
        {
            this._loggerFactory = loggerFactory;
        }

        /// <summary>
        /// When exception occurs.
        /// </summary>
        /// <param name="context">Error context.</param>
        public override void OnException(ExceptionContext context)
        {
            this.HandleException(context);
            // Marking the exception handled stops it from propagating, so the result set by
            // HandleException is what the client receives.
            context.ExceptionHandled = true;
        }

        /// <summary>
        /// Actual exception logic.
        /// </summary>
        /// <param name="context">Error context.</param>
        private void HandleException(ExceptionContext context)
        {
            Exception ex = context.Exception;
            // The logger category is the controller route value. ToString on a missing value
            // throws inside the filter.
            string controller = context.RouteData.Values["controller"].ToString();
            _loggerFactory.CreateLogger(controller).LogError(ex, ex.Message);

            // Errors are reported with status 200 and a failure ResultModel, so clients must read
            // the result body, not the HTTP status, to detect failure.
            SetExceptionResult(context, ex, HttpStatusCode.OK);
        }

        /// <summary>
        /// Set exception result.
        /// </summary>
        /// <param name="context">Exception context.</param>
        /// <param name="exception">exception object.</param>
        /// <param name="code">http status code.</param>
        private static void SetExceptionResult(ExceptionContext context, Exception exception, HttpStatusCode code)
        {
            // A generic message is sent in the response body; details are only logged.
            ResultModel resultModel = ResultModel.FailureResult(new string[] { "An internal error occurred." });

            context.Result = new JsonResult(resultModel)
            {
                StatusCode = (int)code
            };
        }
    }
}
