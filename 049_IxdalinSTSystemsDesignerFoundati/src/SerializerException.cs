using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Serializer exceptions.
    /// </summary>
    [Serializable]
    public class SerializerException : FoundationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerializerException"/> class.
        /// </summary>
        /// <param name="message">Input message</param>
        /// <param name="inner">Inner exception</param>
        public SerializerException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
