using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Foundation Exception
    /// </summary>
    [Serializable]
    public class FoundationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FoundationException"/> class.
        /// </summary>
        /// <param name="message">Base message</param>
        /// <param name="e">Inner exceptiojn</param>
        public FoundationException(string message, Exception e)
            : base(message, e)
        {
        }
    }
}
