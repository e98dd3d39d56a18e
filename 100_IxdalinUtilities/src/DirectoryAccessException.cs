/*
 * Defines the exception for failed file or directory access. It can wrap either one inner
 * exception or a whole batch of them. A batch is copied into the exception's own collection and is
 * readable through InnerExceptions.
 */
using System.Collections.Generic;

namespace Ixdalin.Utilities
{
    public class DirectoryAccessException : System.Exception
    {
        public DirectoryAccessException(string message) : base(message) 
        {
        }

        public DirectoryAccessException() 
        {
        }

        public DirectoryAccessException(string message, System.Exception inner) : base(message, inner) 
        {
        }

        /// <summary>
        /// Collects several failures at once, as FileUtility.DeleteFiles does for each file it
        /// could not delete. The argument guard checks the collection before any item is copied.
        /// </summary>
        public DirectoryAccessException(string message, IEnumerable<System.Exception> inner) : base(message) 
        {
            Ixdalin.Infrastructure.ArgumentGuard.ArgumentGuard.VerifyNullOrEmptyEnumerable(inner, "inner exceptions");
            foreach (var item in inner)
            {
                innerExceptions.Add(item);
            }
        }

        /// <summary>
        /// Stays empty unless the enumerable constructor was used; a single inner exception goes
        /// only to the base InnerException.
        /// </summary>
        public IEnumerable<System.Exception> InnerExceptions
        {
            get { return innerExceptions; }
        }

        private ICollection<System.Exception> innerExceptions = new System.Collections.ObjectModel.Collection<System.Exception>();
    }
}
