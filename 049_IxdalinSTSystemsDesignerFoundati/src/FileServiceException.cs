using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// FileService exceptions
    /// </summary>
    [Serializable]
    public class FileServiceException : FoundationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileServiceException"/> class.
        /// </summary>
        /// <param name="message">Input message</param>
        /// <param name="inner">Inner exception</param>
        public FileServiceException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
