/*
 * Runs an operation up to maxRetries times, trying again only when it throws an exception
 * assignable to one of the configured types. Both Execute methods check their argument and pass
 * the work to ExecuteCallOperation, which subclasses may override; the generic form captures the
 * function's result through a closure. The default constructor allows one try and no retryable
 * types, so any exception propagates at once.
 */
using System;
using System.Linq;

namespace Ixdalin.Utilities
{
    public class RetryExecuter : ICallExecuter
    {
        private const string ArgumentIsNull = "The argument is null";
        private readonly int maxRetries;
        private readonly Type[] exceptionTypesToRetry;

        public RetryExecuter()
            : this(1, Array.Empty<Type>())
        {
        }

        public RetryExecuter(int maxRetries, params Type[] exceptionTypesToRetry)
        {
            this.maxRetries = maxRetries;
            this.exceptionTypesToRetry = exceptionTypesToRetry;
        }

        public void Execute(Action operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation", ArgumentIsNull);
            }

            ExecuteCallOperation(operation);
        }

        public TResult Execute<TResult>(Func<TResult> function)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function", ArgumentIsNull);
            }

            TResult retval = default(TResult);
            ExecuteCallOperation(() => retval = function());
            return retval;
        }

        protected virtual void ExecuteCallOperation(Action operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation", ArgumentIsNull);
            }

            // For example, with maxRetries 3 and a matching exception every time, tries 1 and 2
            // swallow it and try 3 rethrows, so the operation runs three times with no delay
            // between tries.
            for (int tryNumber = 1; tryNumber <= maxRetries; tryNumber++)
            {
                try
                {
                    operation();
                    break;
                }
                catch (Exception ex)
                {
                    if (ExceptionHandler.IsCritical(ex))
                    {
                        throw;
                    }

                    if (!this.IsExceptionToRetry(ex) || tryNumber >= maxRetries)
                    {
                        throw;
                    }
                }
            }
        }

        private bool IsExceptionToRetry(Exception ex)
        {
            var exType = ex.GetType();
            // IsAssignableFrom also matches subclasses, so listing IOException retries a
            // FileNotFoundException.
            return exceptionTypesToRetry.Any(exRetryType => exRetryType.IsAssignableFrom(exType));
        }
    }
}
