/*
 * Classifies an exception as critical when it is one of a fixed set of runtime failure types or an
 * IxdalinCriticalException.
 */
namespace Ixdalin.Utilities
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// Null yields false, because no "is" test matches null; subclasses of the listed types
        /// also count as critical.
        /// </summary>
        public static bool IsCritical(this System.Exception? ex)
        {
            if (ex is System.OutOfMemoryException)
                return true;
            if (ex is System.AppDomainUnloadedException)
                return true;
            if (ex is System.BadImageFormatException)
                return true;
            if (ex is System.InvalidProgramException)
                return true;
            if (ex is System.Threading.ThreadAbortException)
                return true;
            if (ex is IxdalinCriticalException)
                return true;
            return false;
        }
    }
}
