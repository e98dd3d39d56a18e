using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// StreanSerializer exceptions
    /// </summary>
    [Serializable]
    public class StreamSerializerException : FoundationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StreamSerializerException"/> class.
        /// </summary>
        /// <param name="message">Input message</param>
        /// <param name="e">Inner exception</param>
        public StreamSerializerException(string message, Exception e)
            : base(message, e)
        {
        }
    }
}
